/*
 * Pairs sence_id with a times count in one protobuf message under tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBossHistory")]
    public partial class PBBossHistory : global::ProtoBuf.IExtensible
    {
        public PBBossHistory() {}

        /// <summary>
        /// Only the tag number goes into the binary encoding, so renaming the property would not
        /// change what is sent.
        /// </summary>
        private int _sence_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"sence_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int sence_id
        {
            get { return _sence_id; }
            set { _sence_id = value; }
        }

        /// <summary>
        /// A times value of 0 is not written and reads back as 0, the same as an absent field.
        /// </summary>
        private int _times = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
