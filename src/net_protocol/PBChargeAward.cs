/*
 * Holds an award as four int fields (type, id, param1 and param2), and PBChargeChoiceSlot keeps a
 * list of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBChargeAward")]
    public partial class PBChargeAward : global::ProtoBuf.IExtensible
    {
        public PBChargeAward() {}

        /// <summary>
        /// Unlike PBAward, id and param1 here are int, so the two classes are not interchangeable
        /// and values above int.MaxValue do not fit.
        /// </summary>
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _param1 = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"param1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        /// <summary>
        /// Each field equal to 0 is omitted on write, so a receiver sees 0 both for a sent zero and
        /// for a missing field.
        /// </summary>
        private int _param2 = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"param2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        /// <summary>
        /// type is a bare int; nothing ties it to PBAwardType, so any code passes through
        /// unchecked.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
