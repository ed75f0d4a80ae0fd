/*
 * Server-to-client message with three required fields: a long session, an int dir and a fixed
 * 4-byte float speed. An optional nested PBVector3 stop_point follows on tag 4.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CInterimNotify")]
	public class S2CInterimNotify : global::ProtoBuf.IExtensible
	{
		private long _session;
		private int _dir;
		private float _speed;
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

		/// <summary>
		/// speed uses FixedSize and is required, so its four data bytes are sent even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		/// <summary>
		/// This field is optional with a null default. When stop_point is null, nothing is written
		/// for tag 4. A decoded message without tag 4 leaves this property null, so readers must
		/// check it before use.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stop_point", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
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
