/*
 * Protocol message with an equipment position and a times count, both optional int32 varints at
 * fields 1 and 2. Zero is not written for either, so a reader treats an unsent position as
 * position 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEquipMaster")]
    public partial class C2SEquipMaster : global::ProtoBuf.IExtensible
    {
        public C2SEquipMaster() {}

        private int _pos = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// times is sent as set, with no bound enforced here; negative values encode as ten-byte
        /// varints.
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
