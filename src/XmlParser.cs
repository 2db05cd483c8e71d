/*
 * Parses an XML string, with DTDs ignored, no resolver and trailing NUL characters stripped.
 * Malformed XML is logged and gives false, leaving root as it was; otherwise root holds the
 * document element.
 */
using System.Xml;

/// <summary>
/// XML解析：Parse成功后root为文档根节点（忽略DTD）
/// </summary>
public class XmlParser
{
    public XmlElement root { get; private set; }

    public bool Parse(string xml)
    {
        var doc = new XmlDocument { XmlResolver = null };
        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        try
        {
            using (var reader = XmlReader.Create(new System.IO.StringReader(xml.TrimEnd('\0')), settings))
            {
                doc.Load(reader);
            }
        }
        catch (XmlException e)
        {
            LogUtil.LogError("XmlParser: " + e.Message);
            return false;
        }
        root = doc.DocumentElement;
        return root != null;
    }
}
