/*
 * Defines the binary save-data contracts for protobuf-net. UserDataInfo is the root: it holds a
 * version, a list of GameDataInfo records, an optional CommonDataInfo with shared coin and star
 * totals, and the last game played. Each GameDataInfo carries its own type, version, unlock and
 * guide flags, WorldInfo list, and last world and level. Every scalar sits in a nullable backing
 * field, so a value that was never set stays distinct from zero. Its getter falls back to the
 * default, its Specified property reports or clears presence, and protobuf-net calls
 * ShouldSerializeX to skip absent fields and ResetX to clear them. ConfigRect is a plain
 * serializable record and is not part of the protobuf contracts.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ixlenia
{
    /// <summary>
    /// The numbers in the ProtoMember attributes identify each field on the wire, so renaming a
    /// property is harmless but renumbering or reusing a number makes existing saves read into the
    /// wrong fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GameDataInfo")]
    public class GameDataInfo : IExtensible
    {
        /// <summary>
        /// Null means the field is absent from the record; the public int getter alone cannot
        /// distinguish this from a stored zero.
        /// </summary>
        private int? _gameType;

        private int? _version;

        private bool? _IsUnlock;

        private bool? _IsGuide;
        private readonly List<WorldInfo> _worlds = new List<WorldInfo>();
        private int? _lastPlayWorldId;

        private int? _lastPlayLevelIndex;
        private IExtension extensionObject;

        public GameDataInfo()
        {
        }

        /// <summary>
        /// TwosComplement writes a plain varint: small non-negative values such as 3 take one byte,
        /// while any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gameType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameType
        {
            // An unset field reads as 0, so callers that must tell "missing" from "zero" check
            // gameTypeSpecified instead.
            get { return _gameType ?? default(int); }
            set { _gameType = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gameTypeSpecified
        {
            get { return _gameType != null; }
            set
            {
                // The branch runs only when the requested state differs from the current one. For
                // example, setting true while null stores the current getter result, 0, marking
                // the field present with zero. Setting false while present clears it to null.
                // Setting true while already present keeps the stored value.
                if (value == (_gameType == null))
                    _gameType = value ? gameType : (int?)null;
            }
        }
        /// <summary>
        /// protobuf-net finds these methods by their name pattern, so the field is written only
        /// while the backing value is non-null.
        /// </summary>
        private bool ShouldSerializegameType() { return gameTypeSpecified; }
        private void ResetgameType() { gameTypeSpecified = false; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int version
        {
            get { return _version ?? default(int); }
            set { _version = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool versionSpecified
        {
            get { return _version != null; }
            set
            {
                if (value == (_version == null))
                    _version = value ? version : (int?)null;
            }
        }
        private bool ShouldSerializeversion() { return versionSpecified; }
        private void Resetversion() { versionSpecified = false; }

        /// <summary>
        /// A bool is written as a varint 0 or 1. An explicit false is still emitted because
        /// presence, not the value, decides whether it is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"IsUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsUnlock
        {
            get { return _IsUnlock ?? default(bool); }
            set { _IsUnlock = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IsUnlockSpecified
        {
            get { return _IsUnlock != null; }
            set
            {
                if (value == (_IsUnlock == null))
                    _IsUnlock = value ? IsUnlock : (bool?)null;
            }
        }
        private bool ShouldSerializeIsUnlock() { return IsUnlockSpecified; }
        private void ResetIsUnlock() { IsUnlockSpecified = false; }

        /// <summary>
        /// Like IsUnlock, IsGuide reads as false both when it was stored as false and when it was
        /// never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IsGuide", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsGuide
        {
            get { return _IsGuide ?? default(bool); }
            set { _IsGuide = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IsGuideSpecified
        {
            get { return _IsGuide != null; }
            set
            {
                if (value == (_IsGuide == null))
                    _IsGuide = value ? IsGuide : (bool?)null;
            }
        }
        private bool ShouldSerializeIsGuide() { return IsGuideSpecified; }
        private void ResetIsGuide() { IsGuideSpecified = false; }

        /// <summary>
        /// The list has no setter and is created with the object, so deserialization adds entries
        /// into the existing list. Each element is written as its own field-5 entry, and an empty
        /// list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"worlds")]
        public List<WorldInfo> worlds
        {
            get { return _worlds; }
        }

        /// <summary>
        /// Nothing here checks that this id matches an entry in worlds or that lastPlayLevelIndex
        /// is in range. Both are stored as given, including negatives.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"lastPlayWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastPlayWorldId
        {
            get { return _lastPlayWorldId ?? default(int); }
            set { _lastPlayWorldId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool lastPlayWorldIdSpecified
        {
            get { return _lastPlayWorldId != null; }
            set
            {
                if (value == (_lastPlayWorldId == null))
                    _lastPlayWorldId = value ? lastPlayWorldId : (int?)null;
            }
        }
        private bool ShouldSerializelastPlayWorldId() { return lastPlayWorldIdSpecified; }
        private void ResetlastPlayWorldId() { lastPlayWorldIdSpecified = false; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"lastPlayLevelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastPlayLevelIndex
        {
            get { return _lastPlayLevelIndex ?? default(int); }
            set { _lastPlayLevelIndex = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool lastPlayLevelIndexSpecified
        {
            get { return _lastPlayLevelIndex != null; }
            set
            {
                if (value == (_lastPlayLevelIndex == null))
                    _lastPlayLevelIndex = value ? lastPlayLevelIndex : (int?)null;
            }
        }
        private bool ShouldSerializelastPlayLevelIndex() { return lastPlayLevelIndexSpecified; }
        private void ResetlastPlayLevelIndex() { lastPlayLevelIndexSpecified = false; }
        /// <summary>
        /// The extension store holds fields the contract does not know. It is created only when the
        /// serializer asks with createIfMissing true, so unknown data read from a save can be
        /// written back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Holds the totals shared across games. Both fields follow the same nullable-presence pattern
    /// as GameDataInfo.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CommonDataInfo")]
    public class CommonDataInfo : IExtensible
    {
        private int? _coin;

        private int? _star;
        private IExtension extensionObject;

        public CommonDataInfo()
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int coin
        {
            // A negative or zero coin value is accepted as is. Nothing in this class enforces a
            // lower bound.
            get { return _coin ?? default(int); }
            set { _coin = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool coinSpecified
        {
            get { return _coin != null; }
            set
            {
                if (value == (_coin == null))
                    _coin = value ? coin : (int?)null;
            }
        }
        private bool ShouldSerializecoin() { return coinSpecified; }
        private void Resetcoin() { coinSpecified = false; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star ?? default(int); }
            set { _star = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool starSpecified
        {
            get { return _star != null; }
            set
            {
                if (value == (_star == null))
                    _star = value ? star : (int?)null;
            }
        }
        private bool ShouldSerializestar() { return starSpecified; }
        private void Resetstar() { starSpecified = false; }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// This is the root record that holds one player's whole save. Games are kept in a list, so
    /// nothing here prevents two entries with the same gameType.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UserDataInfo")]
    public class UserDataInfo : IExtensible
    {
        /// <summary>
        /// This field stays null until it is assigned or field 3 is read from data. A save written
        /// without common loads with it still null.
        /// </summary>
        private CommonDataInfo _common;

        private int? _version;

        private readonly List<GameDataInfo> _games = new List<GameDataInfo>();

        private int? _lastPlayGame;
        private IExtension extensionObject;

        public UserDataInfo()
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int version
        {
            get { return _version ?? default(int); }
            set { _version = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool versionSpecified
        {
            get { return _version != null; }
            set
            {
                if (value == (_version == null))
                    _version = value ? version : (int?)null;
            }
        }
        private bool ShouldSerializeversion() { return versionSpecified; }
        private void Resetversion() { versionSpecified = false; }

        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default, Name = @"games")]
        public List<GameDataInfo> games
        {
            get { return _games; }
        }

        /// <summary>
        /// A null reference is omitted from the output, so readers of common must handle null
        /// before touching coin or star.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"common", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CommonDataInfo common
        {
            get { return _common; }
            set { _common = value; }
        }

        /// <summary>
        /// Stored without checking that any element of games has this type. Unset reads as 0, like
        /// the other scalars.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lastPlayGame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastPlayGame
        {
            get { return _lastPlayGame ?? default(int); }
            set { _lastPlayGame = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool lastPlayGameSpecified
        {
            get { return _lastPlayGame != null; }
            set
            {
                if (value == (_lastPlayGame == null))
                    _lastPlayGame = value ? lastPlayGame : (int?)null;
            }
        }
        private bool ShouldSerializelastPlayGame() { return lastPlayGameSpecified; }
        private void ResetlastPlayGame() { lastPlayGameSpecified = false; }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only [Serializable] applies here, so this record takes no part in the protobuf data above.
    /// Its public fields are written by whichever serializer handles it.
    /// </summary>
    [Serializable]
    public class ConfigRect
    {
        public int x;
        public int y;
        public int w;
        public int h;
        /// <summary>
        /// The value is a whole number, and nothing in this class clamps or normalises it.
        /// </summary>
        public int angle;
    }


}
