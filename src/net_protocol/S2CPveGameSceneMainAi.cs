/*
 * A protobuf message with two optional ints, curr_order and main_ai, under tags 1 and 2. Both are
 * varint encoded and skipped when 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveGameSceneMainAi")]
    public partial class S2CPveGameSceneMainAi : global::ProtoBuf.IExtensible
    {
        public S2CPveGameSceneMainAi() {}

        /// <summary>
        /// 0 is the default and is omitted. S2CPveGameSceneOrderStart carries its own scene_order
        /// int, and nothing here links the two.
        /// </summary>
        private int _curr_order = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"curr_order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int curr_order
        {
            get { return _curr_order; }
            set { _curr_order = value; }
        }

        /// <summary>
        /// A signed int: -1 would encode as ten bytes, while values 0 to 127 fit in one.
        /// </summary>
        private int _main_ai = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"main_ai", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int main_ai
        {
            get { return _main_ai; }
            set { _main_ai = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
