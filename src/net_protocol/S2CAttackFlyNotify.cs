/*
 * Server-to-client notification with seven required fields on tags 1 to 7, and protobuf-net writes
 * each of them even when it is zero. The integers use varint encoding, angle is a 32-bit fixed
 * float, and stop_point is a nested PBVector3 message. The layout matches S2CDeathFlyNotify except
 * that tag 4 is named under_attack here and death_id there. Because tag 4 has the same type and
 * encoding in both, bytes of one type decode as the other without error.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAttackFlyNotify")]
	public class S2CAttackFlyNotify : global::ProtoBuf.IExtensible
	{
		private long _attacked_session;
		private int _attack_num;
		private int _attack_dir;
		private int _under_attack;
		private float _angle;
		private int _effect_id;
		private global::net_protocol.PBVector3 _stop_point;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attacked_session", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long attacked_session
		{
			get { return _attacked_session; }
			set { _attacked_session = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attack_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack_num
		{
			get { return _attack_num; }
			set { _attack_num = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"attack_dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack_dir
		{
			get { return _attack_dir; }
			set { _attack_dir = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"under_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int under_attack
		{
			get { return _under_attack; }
			set { _under_attack = value; }
		}

		/// <summary>
		/// FixedSize makes the float a fixed 4-byte field, so 0.5f and 1000f cost the same. Unlike
		/// the varint fields, it has no shorter form for small values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"angle", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float angle
		{
			get { return _angle; }
			set { _angle = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int effect_id
		{
			get { return _effect_id; }
			set { _effect_id = value; }
		}

		/// <summary>
		/// This is a required reference to a nested message. A newly built instance leaves it null
		/// until it is assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"stop_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::net_protocol.PBVector3 stop_point
		{
			get { return _stop_point; }
			set { _stop_point = value; }
		}

		#region IExtensible

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ 
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		#endregion
	}
}
