using Newtonsoft.Json;

namespace FenveTor
{
    /// <summary>
    /// JSON序列化（Newtonsoft）
    /// </summary>
    public static class JsonHelper
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
