/*
 * Defines two protobuf messages for saved world progress. LevelInfo holds a level's id, world id
 * and index, plus unlock and completion flags. WorldInfo holds a world id, a list of LevelInfo and
 * its own unlock flag. Every scalar is optional: it sits in a nullable backing field and is
 * written only when set, through the Specified and ShouldSerialize members that protobuf-net finds
 * by name. Nothing here checks that a LevelInfo's worldId matches the WorldInfo that lists it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace ixlenia
{
	[ProtoContract(Name = @"LevelInfo")]
	[global::System.Serializable]
	public class LevelInfo : global::ProtoBuf.IExtensible
	{
    /// <summary>
    /// Null until assigned or read from the wire; Id then reads 0, and IdSpecified tells that apart
    /// from a stored 0.
    /// </summary>
    private int? _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Id
    {
      get { return _Id ?? default(int);}
      set { _Id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IdSpecified 
    {
      get { return _Id != null; }
      set 
      { 
        // Setting IdSpecified to true on an unset field stores 0; setting it to false clears
        // whatever was stored, so Id reads 0 again.
        if (value == (_Id == null)) _Id = value ? this.Id : (int?)null; 
      }
    }

    private bool ShouldSerializeId() { return IdSpecified; }
    private void ResetId() { IdSpecified = false; }

    private int? _worldId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int worldId
    {
      get { return _worldId ?? default(int);}
      set { _worldId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool worldIdSpecified 
    {
      get { return _worldId != null; }
      set 
      { 
        if (value == (_worldId == null)) _worldId = value ? this.worldId : (int?)null; 
      }
    }

    private bool ShouldSerializeworldId() { return worldIdSpecified; }
    private void ResetworldId() { worldIdSpecified = false; }

    /// <summary>
    /// index is stored as given; nothing here ties it to this entry's position in WorldInfo.levels.
    /// </summary>
    private int? _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int index
    {
      get { return _index ?? default(int);}
      set { _index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool indexSpecified 
    {
      get { return _index != null; }
      set 
      { 
        if (value == (_index == null)) _index = value ? this.index : (int?)null; 
      }
    }

    private bool ShouldSerializeindex() { return indexSpecified; }
    private void Resetindex() { indexSpecified = false; }

    /// <summary>
    /// An unset IsUnlock reads false, the same as an explicit false; only IsUnlockSpecified tells
    /// the two apart.
    /// </summary>
    private bool? _IsUnlock;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IsUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsUnlock
    {
      get { return _IsUnlock ?? default(bool);}
      set { _IsUnlock = value; }
    }

    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IsUnlockSpecified 
    {
      get { return _IsUnlock != null; }
      set 
      { 
        if (value == (_IsUnlock == null)) _IsUnlock = value ? this.IsUnlock : (bool?)null; 
      }
    }

    private bool ShouldSerializeIsUnlock() { return IsUnlockSpecified; }
    private void ResetIsUnlock() { IsUnlockSpecified = false; }

    /// <summary>
    /// Same rules as IsUnlock: assigning either value marks the field specified and makes it
    /// serialize.
    /// </summary>
    private bool? _IsCompleted;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"IsCompleted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsCompleted
    {
      get { return _IsCompleted ?? default(bool);}
      set { _IsCompleted = value; }
    }

    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IsCompletedSpecified 
    {
      get { return _IsCompleted != null; }
      set 
      { 
        if (value == (_IsCompleted == null)) _IsCompleted = value ? this.IsCompleted : (bool?)null; 
      }
    }

    private bool ShouldSerializeIsCompleted() { return IsCompletedSpecified; }
    private void ResetIsCompleted() { IsCompletedSpecified = false; }

    /// <summary>
    /// Holds fields whose tags are unknown here, so they survive a read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// The levels list is written as repeated tag 2 and, having no setter, is filled by adding to the
  /// existing list.
  /// </summary>
  [ProtoContract(Name = @"WorldInfo")]
  [global::System.Serializable]
  public class WorldInfo : global::ProtoBuf.IExtensible
  {
    private int? _worldId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int worldId
    {
      get { return _worldId ?? default(int);}
      set { _worldId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool worldIdSpecified 
    {
      get { return _worldId != null; }
      set 
      { 
        if (value == (_worldId == null)) _worldId = value ? this.worldId : (int?)null; 
      }
    }

    private bool ShouldSerializeworldId() { return worldIdSpecified; }
    private void ResetworldId() { worldIdSpecified = false; }

    /// <summary>
    /// Created with the object and never replaced, so clearing or editing it changes what the next
    /// serialization writes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ixlenia.LevelInfo> _levels = new global::System.Collections.Generic.List<ixlenia.LevelInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ixlenia.LevelInfo> levels
    {
      get { return _levels; }
    }
  
    /// <summary>
    /// This is the world's own flag, separate from each LevelInfo.IsUnlock; nothing here derives
    /// one from the other.
    /// </summary>
    private bool? _IsUnlock;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IsUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool IsUnlock
    {
      get { return _IsUnlock ?? default(bool);}
      set { _IsUnlock = value; }
    }

    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IsUnlockSpecified 
    {
      get { return _IsUnlock != null; }
      set 
      { 
        // Acts only when the request differs from the current state, so setting IsUnlockSpecified
        // to true twice keeps the value stored the first time.
        if (value == (_IsUnlock == null)) _IsUnlock = value ? this.IsUnlock : (bool?)null; 
      }
    }

    private bool ShouldSerializeIsUnlock() { return IsUnlockSpecified; }
    private void ResetIsUnlock() { IsUnlockSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This explicit interface member can only be reached through an IExtensible reference; passing
    /// createIfMissing as true allocates the store on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
