/*
 * Carries a request naming an item by its 64-bit item_id and a pos number, serialized by
 * protobuf-net as optional varint fields 1 and 2. A field left at zero equals its DefaultValue, so
 * it is left out of the encoded bytes, and a reader that finds it absent gets zero again from the
 * initializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPandoraBoxAddItem")]
    public partial class C2SPandoraBoxAddItem : global::ProtoBuf.IExtensible
    {
        public C2SPandoraBoxAddItem() {}

        private long _item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _pos = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Holds fields the reader did not recognise, created lazily by Extensible so that a round
        /// trip keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
