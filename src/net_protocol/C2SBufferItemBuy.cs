/*
 * Protocol message naming a buff item to buy and the scene it is for, as two optional int32 varint
 * fields. Zero in either field is not sent, so a reader sees a missing id as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SBufferItemBuy")]
    public partial class C2SBufferItemBuy : global::ProtoBuf.IExtensible
    {
        public C2SBufferItemBuy() {}

        /// <summary>
        /// Field number 1 is fixed on the wire: renaming the property is harmless, but changing the
        /// number breaks existing peers.
        /// </summary>
        private int _buff_item_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"buff_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buff_item_id
        {
            get { return _buff_item_id; }
            set { _buff_item_id = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
