/*
 * Defines two protobuf contracts for quickspot level and world configuration. GameConfigLevel
 * holds fourteen required fields plus temp fields that only JSON sees. It reads its rect list
 * lazily from a JSON text asset whose path is built from groupName and groupIndex. Fill copies
 * settings from another level under a new id and can mark the copy as temporary. GameConfigWorld
 * holds world unlock and display settings and caches the levels that ConfigExtend.GetLevels
 * returns for GameType.QUICKSPOT, until Dispose clears that cache.
 */
using System;
using System.Linq;
using ProtoBuf;
using UnityEngine;
#region GameConfigLevel

namespace ixlenia
{
    /// <summary>
    /// Every proto member below is IsRequired, so protobuf-net writes it even when it holds 0 or
    /// false. Tags 1 to 14 fix the wire layout, so renumbering them makes data already written read
    /// into the wrong fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GameConfigLevel")]
    public class GameConfigLevel : IExtensible, IConfigLevel
    {
        private int _uId;

        private int _worldId;

        private int _successCnt;

        private bool _isGuide;

        private bool _isHand;

        private bool _isInPackage;

        private int _guideCount;

        private int _noClickGuideTime;

        private int _noClickGuideCount;

        private int _gameTime;

        private int _errRmTime;

        private string _groupName;

        private int _groupId;

        private int _groupIndex;

        /// <summary>
        /// Holds wire fields that no member here matches; GetExtensionObject creates it on demand.
        /// </summary>
        private IExtension extensionObject;
        
        #region JsonOnly

        /// <summary>
        /// Carries only a JsonProperty, so protobuf-net neither writes nor reads it; Fill&lt;T&gt;
        /// is what sets it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isTemp")]
        private bool _isTemp;

        /// <summary>
        /// Starts at -1 and is overwritten by Fill&lt;T&gt; with the source model's uId; Id returns
        /// it while _isTemp is set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tempUID")]
        private int _tempUID = -1;

        /// <summary>
        /// Has neither a JSON nor a proto attribute, so no serializer on this class fills it;
        /// LoadRects fills it from the level's rect file.
        /// </summary>
        private ConfigRect[] _rects;

        #endregion
        
        [ProtoMember(1, IsRequired = true, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
        public int uId
        {
            get => _uId;
            set => _uId = value;
        }
        
        [ProtoMember(2, IsRequired = true, Name=@"worldId", DataFormat = DataFormat.TwosComplement)]
        public int worldId
        {
            get => _worldId;
            set => _worldId = value;
        }
        
        [ProtoMember(3, IsRequired = true, Name=@"successCnt", DataFormat = DataFormat.TwosComplement)]
        public int successCnt
        {
            get => _successCnt;
            set => _successCnt = value;
        }
        
        [ProtoMember(4, IsRequired = true, Name=@"isGuide", DataFormat = DataFormat.Default)]
        public bool isGuide
        {
            get => _isGuide;
            set => _isGuide = value;
        }
        
        [ProtoMember(5, IsRequired = true, Name=@"isHand", DataFormat = DataFormat.Default)]
        public bool isHand
        {
            get => _isHand;
            set => _isHand = value;
        }
        
        [ProtoMember(6, IsRequired = true, Name=@"isInPackage", DataFormat = DataFormat.Default)]
        public bool isInPackage
        {
            get => _isInPackage;
            set => _isInPackage = value;
        }
        
        [ProtoMember(7, IsRequired = true, Name=@"guideCount", DataFormat = DataFormat.TwosComplement)]
        public int guideCount
        {
            get => _guideCount;
            set => _guideCount = value;
        }
        
        [ProtoMember(8, IsRequired = true, Name=@"noClickGuideTime", DataFormat = DataFormat.TwosComplement)]
        public int noClickGuideTime
        {
            get => _noClickGuideTime;
            set => _noClickGuideTime = value;
        }
        
        [ProtoMember(9, IsRequired = true, Name=@"noClickGuideCount", DataFormat = DataFormat.TwosComplement)]
        public int noClickGuideCount
        {
            get => _noClickGuideCount;
            set => _noClickGuideCount = value;
        }
        
        [ProtoMember(10, IsRequired = true, Name=@"gameTime", DataFormat = DataFormat.TwosComplement)]
        public int gameTime
        {
            get => _gameTime;
            set => _gameTime = value;
        }
        
        [ProtoMember(11, IsRequired = true, Name=@"errRmTime", DataFormat = DataFormat.TwosComplement)]
        public int errRmTime
        {
            get => _errRmTime;
            set => _errRmTime = value;
        }
        
        [ProtoMember(12, IsRequired = true, Name=@"groupName", DataFormat = DataFormat.Default)]
        public string groupName
        {
            get => _groupName;
            set => _groupName = value;
        }
        
        [ProtoMember(13, IsRequired = true, Name=@"groupId", DataFormat = DataFormat.TwosComplement)]
        public int groupId
        {
            get => _groupId;
            set => _groupId = value;
        }
        
        [ProtoMember(14, IsRequired = true, Name=@"groupIndex", DataFormat = DataFormat.TwosComplement)]
        public int groupIndex
        {
            get => _groupIndex;
            set => _groupIndex = value;
        }

        #region Extend
        
        /// <summary>
        /// protobuf-net calls this explicit interface member to store or read unmatched fields;
        /// with createIfMissing false and nothing stored yet it gives back no store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Loads the rects from the JSON file at GetConfigPath on first use. Invokes the callback
        /// only when rects are present; with a missing or empty file it returns without calling
        /// onLoaded at all, so callers must not wait on it in that case.
        /// </summary>
        public void LoadRects(UnityEngine.Object userObj = null, Action<ConfigRect[]> onLoaded = null)
        {
            // The asset is read only when nothing is cached, so a file that yields an empty array
            // is read again on every call. Once rects load, later calls reuse them without
            // touching Resources.
            if (_rects == null || _rects.Length == 0)
            {
                // When no asset is found at the path, _rects is left as it was.
                var asset = Resources.Load<TextAsset>(GetConfigPath);
                if (asset != null)
                {
                    // The text must be a JSON array of ConfigRect objects; a literal null
                    // deserializes to null, which counts as having no rects.
                    _rects = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigRect[]>(asset.text);
                }
            }
            // This check is separate from the load above so that both freshly loaded rects and
            // rects cached by an earlier call reach the callback.
            if (_rects != null && _rects.Length > 0)
            {
                onLoaded?.Invoke(_rects);
                return;
            }
        }
        
        /// <summary>
        /// Returns the cached array itself, null until LoadRects has found rects; callers that edit
        /// it edit the cache.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ConfigRect[] GetRects => _rects;

        /// <summary>
        /// Example: after Fill&lt;T&gt;(7, a model with uId 3, true), uId is 7 and _tempUID is 3,
        /// so Id gives 3; with isTemp false it gives 7.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        private int Id => _isTemp ? _tempUID : uId;

        /// <summary>
        /// With groupName "Forest" and groupIndex 2 this gives ".../Quickspot/Forest/Forest-2"; the
        /// two image paths below end in "-1" and "-2" instead.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string GetConfigPath => $"Assets/Editor Default Resources/Quickspot/{groupName}/{groupName}-{groupIndex}";
        [Newtonsoft.Json.JsonIgnore]
        public string Get1ImgPath => $"Assets/Editor Default Resources/Quickspot/{groupName}/{groupName}-{groupIndex}-1";
        [Newtonsoft.Json.JsonIgnore]
        public string Get2ImgPath => $"Assets/Editor Default Resources/Quickspot/{groupName}/{groupName}-{groupIndex}-2";
        
        #endregion
        
        /// <summary>
        /// model must be a GameConfigLevel: any other IConfigLevel makes m null, and the call below
        /// then throws NullReferenceException. _tempUID takes the source's own uId, while id goes
        /// only to uId.
        /// </summary>
        public void Fill<T>(int id, T model, bool isTemp) where T : IConfigLevel
        {
            var m = model as GameConfigLevel;
            Fill(id, m);
            _isTemp = isTemp;
            _tempUID = m.uId;
        }
        
        /// <summary>
        /// Copies the source's settings onto this instance under uid and returns this for chaining.
        /// isGuide and isInPackage are not copied and keep their current values, and successCnt is
        /// set to 3 whatever the source holds.
        /// </summary>
        public GameConfigLevel Fill(int uid, GameConfigLevel model)
        {
            _uId = uid;
            _worldId = model.worldId;
            _isHand = model.isHand;
            _guideCount = model.guideCount;
            _noClickGuideTime = model.noClickGuideTime;
            _noClickGuideCount = model.noClickGuideCount;
            _gameTime = model.gameTime;
            _errRmTime = model.errRmTime;
            _groupId = model.groupId;
            _groupName = model.groupName;
            _groupIndex = model.groupIndex;
            _successCnt = 3;
            return this;
        }
    }
}

#endregion

#region GameConfigWorld

namespace ixlenia
{
    /// <summary>
    /// Uses the same required-field layout as GameConfigLevel, with tags 1 to 7. The levels cache
    /// below has no ProtoMember, so protobuf-net never writes it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GameConfigWorld")]
    public class GameConfigWorld : IExtensible, IConfigWorld, IDisposable
    {
        private int _uId;

        private bool _needUnlock;

        private int _version;

        private int _unlockStar;

        private string _difficulty;

        private string _worldName;

        private string _blockColor;

        private IExtension extensionObject;
        
        [ProtoMember(1, IsRequired = true, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
        public int uId
        {
            get => _uId;
            set => _uId = value;
        }
        
        [ProtoMember(2, IsRequired = true, Name=@"needUnlock", DataFormat = DataFormat.Default)]
        public bool needUnlock
        {
            get => _needUnlock;
            set => _needUnlock = value;
        }
        
        [ProtoMember(3, IsRequired = true, Name=@"version", DataFormat = DataFormat.TwosComplement)]
        public int version
        {
            get => _version;
            set => _version = value;
        }
        
        [ProtoMember(4, IsRequired = true, Name=@"unlockStar", DataFormat = DataFormat.TwosComplement)]
        public int unlockStar
        {
            get => _unlockStar;
            set => _unlockStar = value;
        }
        
        [ProtoMember(5, IsRequired = true, Name=@"difficulty", DataFormat = DataFormat.Default)]
        public string difficulty
        {
            get => _difficulty;
            set => _difficulty = value;
        }
        
        [ProtoMember(6, IsRequired = true, Name=@"worldName", DataFormat = DataFormat.Default)]
        public string worldName
        {
            get => _worldName;
            set => _worldName = value;
        }
        
        [ProtoMember(7, IsRequired = true, Name=@"blockColor", DataFormat = DataFormat.Default)]
        public string blockColor
        {
            get => _blockColor;
            set => _blockColor = value;
        }

        #region Extend
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Filled on the first read of Levels and set back to null by Dispose.
        /// </summary>
        private IConfigLevel[] levels;

        public IConfigLevel[] Levels
        {
            get
            {
                // Built once from ConfigExtend.GetLevels and copied into an array. Later reads
                // return that same array until Dispose clears it, after which the next read
                // queries again.
                if (levels == null)
                {
                    levels = ConfigExtend.GetLevels(this , GameType.QUICKSPOT).ToArray();
                }

                return levels;
            }
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Only drops the levels cache; the object stays usable, and the next read of Levels
        /// rebuilds the array.
        /// </summary>
        public void Dispose()
        {
            levels = null;
        }

        #endregion
    }
}

#endregion
