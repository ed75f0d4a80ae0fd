/*
 * Request carrying a group and a position as int varints under tags 1 and 2. Either is omitted
 * from the stream when it is 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodPowerOffload")]
    public partial class C2SGodPowerOffload : global::ProtoBuf.IExtensible
    {
        public C2SGodPowerOffload() {}

        private int _group = default(int);
        /// <summary>
        /// The tag numbers must stay fixed. Renumbering them would make peers built against the
        /// other numbering misread the fields.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        private int _pos = default(int);
        /// <summary>
        /// A pos of 1 encodes as 0x10 0x01, and a negative pos takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
