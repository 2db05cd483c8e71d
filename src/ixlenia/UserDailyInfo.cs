/*
 * Defines a protobuf message with three optional fields: a level id, a complete flag and an unlock
 * flag. Each value sits in a nullable backing field, so the class can tell a value that was never
 * set from one set to 0 or false. Only set values are written.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace ixlenia
{
	[ProtoContract(Name = @"UserDailyInfo")]
	[global::System.Serializable]
	public class UserDailyInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null means unset, and the public getter then reports 0.
		/// </summary>
		private int? _levelId;

		private bool? _isComplete;

		private bool? _isUnlock;

		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int levelId
		{
			get { return _levelId ?? default(int); }
			set { _levelId = value; }
		}

		[XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool levelIdSpecified
		{
			get { return _levelId != null; }
			set
			{
				// Acts only when the request differs from the current state. Setting true on an
				// unset field stores the getter's current default (0), setting false on a set
				// field clears it to null, and any other case changes nothing.
				if (value == (_levelId == null)) _levelId = value ? levelId : (int?)null;
			}
		}

		/// <summary>
		/// protobuf-net and System.ComponentModel find ShouldSerialize and Reset methods by name,
		/// so renaming levelId means renaming these as well.
		/// </summary>
		private bool ShouldSerializelevelId()
		{
			return levelIdSpecified;
		}

		private void ResetlevelId()
		{
			levelIdSpecified = false;
		}

		/// <summary>
		/// Assigning false still marks the field specified, so an explicit false is written while
		/// an untouched field is left out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isComplete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isComplete
		{
			get { return _isComplete ?? default(bool); }
			set { _isComplete = value; }
		}

		[XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool isCompleteSpecified
		{
			get { return _isComplete != null; }
			set
			{
				if (value == (_isComplete == null)) _isComplete = value ? isComplete : (bool?)null;
			}
		}

		private bool ShouldSerializeisComplete()
		{
			return isCompleteSpecified;
		}

		private void ResetisComplete()
		{
			isCompleteSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isUnlock
		{
			get { return _isUnlock ?? default(bool); }
			set { _isUnlock = value; }
		}

		[XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool isUnlockSpecified
		{
			get { return _isUnlock != null; }
			set
			{
				if (value == (_isUnlock == null)) _isUnlock = value ? isUnlock : (bool?)null;
			}
		}

		private bool ShouldSerializeisUnlock()
		{
			return isUnlockSpecified;
		}

		private void ResetisUnlock()
		{
			isUnlockSpecified = false;
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
