/*
 * Server-to-client notification laid out like S2CAttackFlyNotify: seven required fields on tags 1
 * to 7, varint integers, a 4-byte float angle and a nested PBVector3 stop_point. Only the name of
 * tag 4 differs, which is death_id here. Because the fields are required, protobuf-net still sends
 * the value fields when they are zero instead of leaving them out.
 */
using System;
using ProtoBuf;
namespace net_protocol
{
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDeathFlyNotify")]
		public class S2CDeathFlyNotify : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The session is a long encoded as a varint, so a positive id such as 300 takes two
			/// bytes.
			/// </summary>
			private long _attacked_session;
			private int _attack_num;
			private int _attack_dir;
			private int _death_id;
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

			/// <summary>
			/// death_id has the same tag number and encoding as under_attack in S2CAttackFlyNotify.
			/// The bytes alone cannot tell the two messages apart, so the message type must be
			/// known before decoding.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"death_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int death_id
			{
				get { return _death_id; }
				set { _death_id = value; }
			}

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

			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"stop_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::net_protocol.PBVector3 stop_point
			{
				get { return _stop_point; }
				set { _stop_point = value; }
			}

			#region IExtensible

			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
		}
	}
