/*
 * Defines a protobuf message that holds a list of UserDailyInfo records plus two optional values,
 * an unlock-hint flag and a long creation time. The optional values use the same nullable backing
 * and Specified pattern as UserDailyInfo, so only values that were set are written.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace ixlenia
{
	[ProtoContract(Name = @"UserDailyManager")]
	[global::System.Serializable]
	public class UserDailyManager : global::ProtoBuf.IExtensible
	{
	  /// <summary>
	  /// The list is readonly and has no setter, so callers and protobuf-net add to this one list
	  /// rather than replacing it. Deserializing into an existing instance therefore appends to any
	  /// entries already there.
	  /// </summary>
	  private readonly global::System.Collections.Generic.List<ixlenia.UserDailyInfo> _levelInfos = new global::System.Collections.Generic.List<ixlenia.UserDailyInfo>();
	  [global::ProtoBuf.ProtoMember(1, Name=@"levelInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public global::System.Collections.Generic.List<ixlenia.UserDailyInfo> levelInfos
	  {
	    get
	    {
	      return _levelInfos;
	    }
	  }
  
	  private bool? _isShowUnlockHint;
	  [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isShowUnlockHint", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  [global::System.ComponentModel.DefaultValue(default(bool))]
	  public bool isShowUnlockHint
	  {
	    get { return _isShowUnlockHint ?? default(bool);}
	    set { _isShowUnlockHint = value; }
	  }

	  [global::System.Xml.Serialization.XmlIgnore]
	  [global::System.ComponentModel.Browsable(false)]
	  public bool isShowUnlockHintSpecified 
	  {
	    get { return _isShowUnlockHint != null; }
	    set 
	    { 
	      // Example: on a fresh instance, setting isShowUnlockHintSpecified to true stores false
	      // and makes the field serialize; setting it to false afterwards returns the backing
	      // field to null.
	      if (value == (_isShowUnlockHint == null)) _isShowUnlockHint = value ? this.isShowUnlockHint : (bool?)null; 
	    }
	  }

	  private bool ShouldSerializeisShowUnlockHint() { return isShowUnlockHintSpecified; }
	  private void ResetisShowUnlockHint() { isShowUnlockHintSpecified = false; }

	  private long? _lastCreateTime;
	  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastCreateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  [global::System.ComponentModel.DefaultValue(default(long))]
	  public long lastCreateTime
	  {
	    // An unset value reads as 0; use lastCreateTimeSpecified to tell that apart from a stored
	    // 0.
	    get { return _lastCreateTime ?? default(long);}
	    set { _lastCreateTime = value; }
	  }

	  [global::System.Xml.Serialization.XmlIgnore]
	  [global::System.ComponentModel.Browsable(false)]
	  public bool lastCreateTimeSpecified 
	  {
	    get { return _lastCreateTime != null; }
	    set 
	    { 
	      if (value == (_lastCreateTime == null)) _lastCreateTime = value ? this.lastCreateTime : (long?)null; 
	    }
	  }

	  private bool ShouldSerializelastCreateTime() { return lastCreateTimeSpecified; }
	  private void ResetlastCreateTime() { lastCreateTimeSpecified = false; }

	  private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
