/*
 * Server-to-client notification with six required fields: a long session, ints dir and change_dir,
 * a 4-byte fixed float angle, and two nested PBVector3 messages. Those are position on tag 5 and
 * stop_point on tag 6. Unlike the other fly notifications, it carries a position as well as a stop
 * point and has no effect_id.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CUnderAttackFlyNotify")]
		public class S2CUnderAttackFlyNotify : global::ProtoBuf.IExtensible
		{
			private long _session;
			private int _dir;
            private int _change_dir;
            /// <summary>
            /// angle uses the same fixed 4-byte float encoding as the other fly notifications.
            /// Because it is required, its tag 4 entry is always five bytes.
            /// </summary>
            private float _angle;
			/// <summary>
			/// Both vectors start null on a new instance. They share a type, so assigning one
			/// PBVector3 object to both makes the two properties refer to the same object.
			/// </summary>
			private global::net_protocol.PBVector3 _position;
			private global::net_protocol.PBVector3 _stop_point;
			private global::ProtoBuf.IExtension extensionObject;

			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"session", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long session
			{
				get { return _session; }
				set { _session = value; }
			}

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int dir
			{
				get { return _dir; }
				set { _dir = value; }
			}

			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"change_dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int change_dir
			{
				get { return _change_dir; }
				set { _change_dir = value; }
			}

			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"angle", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float angle
			{
				get { return _angle; }
				set { _angle = value; }
			}

			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::net_protocol.PBVector3 position
			{
				get { return _position; }
				set { _position = value; }
			}

			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"stop_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
