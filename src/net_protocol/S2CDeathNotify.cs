/*
 * Server-to-client message with five required fields: long session values on tags 1 and 5, int
 * fields on tags 2 and 3, and a nested PBVector3 stop_point on tag 4. Unlike the fly
 * notifications, it has no angle or effect_id. Its first field is named session rather than
 * attacked_session.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDeathNotify")]
	public class S2CDeathNotify : global::ProtoBuf.IExtensible
	{
		private long _session;
		private int _attack_dir;
		private int _death_id;
		private global::net_protocol.PBVector3 _stop_point;
		/// <summary>
		/// attack_session is on tag 5 and session is on tag 1, and both are varint longs. Swapping
		/// their tags would silently exchange the two values on the receiving side.
		/// </summary>
		private long _attack_session;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"session", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long session
		{
			get { return _session; }
			set { _session = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attack_dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack_dir
		{
			get { return _attack_dir; }
			set { _attack_dir = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"death_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int death_id
		{
			get { return _death_id; }
			set { _death_id = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stop_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::net_protocol.PBVector3 stop_point
		{
			get { return _stop_point; }
			set { _stop_point = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attack_session", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long attack_session
		{
			get { return _attack_session; }
			set { _attack_session = value; }
		}

		#region IExtensible

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		#endregion
	}
}
