using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEnterPveMore")]
    public class S2CEnterPveMore : global::ProtoBuf.IExtensible
    {
        private int _index;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Same tags 1 and 2 as index and rooms in S2CRoomList, but the elements here are
        /// PBRooom. The list is never null and decoding appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBRooom> _rooms = new global::System.Collections.Generic.List<global::net_protocol.PBRooom>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBRooom> rooms
        {
            get { return _rooms; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
