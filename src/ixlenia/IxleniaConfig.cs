/*
 * Holds the game configuration, decoded from a zlib-compressed protobuf asset, in a static field.
 * It offers lookups for daily challenges and level groups. LoadData fills the field, and getConfig
 * returns it to every query method. Until a load succeeds, the field is null and the query methods
 * throw. The protobuf contract classes below define the wire layout: field numbers, required flags
 * and enum values.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using UI;
using UnityEngine;

namespace ixlenia {
    [ExecuteInEditMode]
    public class IxleniaConfig : MonoSingleton<IxleniaConfig> {
        /// <summary>
        /// Static, so every instance and the static getConfig share the last successfully loaded
        /// configuration.
        /// </summary>
        private static GameConfigAll ConfigAll;

        /// <summary>
        /// The zlib-compressed GameConfigAll asset under Resources.
        /// </summary>
        private const string CONFIG_PATH = "Config/GameConfigAll";

        public void Init(System.Action complete) {
            StartCoroutine(WaitInit(complete));
        }

        private IEnumerator WaitInit(System.Action complete) {
            bool isLoaded = false;
            LoadData(Resources.Load<TextAsset>(CONFIG_PATH));
            isLoaded = ConfigAll != null;
            yield return new WaitUntil(() => {
                return isLoaded ;
            });
            complete?.Invoke();
        }

        public void InitOthers() {

        }

        public void LoadData(TextAsset asset) {
            MemoryStream ms = new MemoryStream(asset.bytes);
            MemoryStream outStream = new MemoryStream();
            // A zlib.net ZOutputStream built without a compression level inflates the bytes
            // written to it into outStream.
            zlib.ZOutputStream zOut = new zlib.ZOutputStream(outStream);
            GameUtil.CopyStream(ms, zOut);
            GameConfigAll configAll = null;
            try {
                configAll = new GameConfigAll();
                // Rewinds the decompressed stream so deserialization starts from its first byte.
                outStream.Position = 0;
                configAll = Serializer.Deserialize<GameConfigAll>(outStream);
            } catch (System.Exception) {
                configAll = null;
            }
            ms.Close();
            zOut.Close();
            outStream.Close();
            if (configAll != null) {
                ConfigAll = configAll;
            }
        }

        /// <summary>
        /// Returns null if LoadData has not yet succeeded.
        /// </summary>
        public static GameConfigAll getConfig() {
            MonoSingleton<IxleniaConfig>.GetInstance();
            return ConfigAll;
        }

        public GameConfigDailyMatch GetDailyMatch(GameConfigDailyMatch.MODE mode) {
            // Find returns the first entry with that mode, or null when none exists.
            return getConfig().dailyMatchs.Find(c => c.mode == mode);
        }

        public string GetNextGroupName(int preGroupId) {
            // Looks for the first level whose groupId is one higher: preGroupId 3 matches the
            // first level with groupId 4. If no such level exists, the method returns
            // string.Empty.
            var result = getConfig().levels.Find(c => (c.groupId == (preGroupId + 1)));
            if (result != null) {
                return result.groupName;
            }
            return string.Empty;
        }

        public GameConfigLevel GetLastLevelInGroup(GameConfigLevel config) {
            // Levels are taken in list order and the last one sharing config's groupId is
            // returned. Last throws InvalidOperationException if no level has that groupId.
            return getConfig().levels.FindAll(c => (c.groupId == config.groupId)).Last();
        }

        public bool IsFirstLevelInGroup(GameConfigLevel config) {
            // True only when config is at index 0 of its group in list order. If IndexOf does not
            // find config, it returns -1, which gives false.
            return getConfig().levels.FindAll(c => (c.groupId == config.groupId)).IndexOf(config) == 0;
        }

        public List<string> GetLocalLevelBundles() {
            List<string> result = new List<string>();
            // Collects the distinct groupName values of in-package levels, in the order first
            // seen. The Contains check keeps duplicates out.
            getConfig().levels.ForEach(c => {
                if (c.isInPackage) {
                    if (!result.Contains(c.groupName)) {
                        result.Add(c.groupName);
                    }
                }
            });
            return result;
        }
    }

}

namespace ixlenia {
    /// <summary>
    /// Root protobuf message. constants is field 1 (optional, null when absent); daily matches,
    /// worlds and levels are repeated fields 2 to 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigAll")]
    public class GameConfigAll : global::ProtoBuf.IExtensible {
        private ixlenia.GameConfigConstant _constants = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"constants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ixlenia.GameConfigConstant constants {
            get { return _constants; }
            set { _constants = value; }
        }
        /// <summary>
        /// The repeated fields are get-only lists created up front, so protobuf-net adds decoded
        /// items to them and they are never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ixlenia.GameConfigDailyMatch> _dailyMatchs = new global::System.Collections.Generic.List<ixlenia.GameConfigDailyMatch>();
        [global::ProtoBuf.ProtoMember(2, Name = @"dailyMatchs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ixlenia.GameConfigDailyMatch> dailyMatchs {
            get { return _dailyMatchs; }
        }

        private readonly global::System.Collections.Generic.List<ixlenia.GameConfigWorld> _worlds = new global::System.Collections.Generic.List<ixlenia.GameConfigWorld>();
        [global::ProtoBuf.ProtoMember(3, Name = @"worlds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ixlenia.GameConfigWorld> worlds {
            get { return _worlds; }
        }

        private readonly global::System.Collections.Generic.List<ixlenia.GameConfigLevel> _levels = new global::System.Collections.Generic.List<ixlenia.GameConfigLevel>();
        [global::ProtoBuf.ProtoMember(4, Name = @"levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ixlenia.GameConfigLevel> levels {
            get { return _levels; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// IExtensible support lets protobuf-net keep fields it does not recognise alongside the
        /// object.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

namespace ixlenia {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigConstant")]
    public class GameConfigConstant : global::ProtoBuf.IExtensible {
        private int _PUSH_DAILY_LEVEL = default(int);
        /// <summary>
        /// Required field 1, encoded as a plain varint (TwosComplement).
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"PUSH_DAILY_LEVEL", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PUSH_DAILY_LEVEL {
            get { return _PUSH_DAILY_LEVEL; }
            set { _PUSH_DAILY_LEVEL = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

namespace ixlenia {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigDailyMatch")]
    public class GameConfigDailyMatch : global::ProtoBuf.IExtensible {
        private int _uId = default(int);
        private ixlenia.GameConfigDailyMatch.MODE _mode = default(ixlenia.GameConfigDailyMatch.MODE);
        private int _unlockStar = default(int);
        private int _minLevel = default(int);
        private int _maxLevel = default(int);
        /// <summary>
        /// Wire values 0 to 3 map one-to-one onto the enum members.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MODE")]
        public enum MODE {

            [global::ProtoBuf.ProtoEnum(Name = @"EASY", Value = 0)]
            EASY = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"NORMAL", Value = 1)]
            NORMAL = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"HARD", Value = 2)]
            HARD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"HELL", Value = 3)]
            HELL = 3,
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"uId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int uId {
            get { return _uId; }
            set { _uId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ixlenia.GameConfigDailyMatch.MODE mode {
            get { return _mode; }
            set { _mode = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unlockStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unlockStar {
            get { return _unlockStar; }
            set { _unlockStar = value; }
        }
        /// <summary>
        /// minLevel and maxLevel are required fields 4 and 5. Like the other required fields, each
        /// must be present in the data for the message to decode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"minLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int minLevel {
            get { return _minLevel; }
            set { _minLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"maxLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxLevel {
            get { return _maxLevel; }
            set { _maxLevel = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
