/*
 * Request carrying a day number and a lakessId, both int varints under tags 1 and 2. Either is
 * omitted when it is 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SLakessAwardIncome")]
    public partial class C2SLakessAwardIncome : global::ProtoBuf.IExtensible
    {
        public C2SLakessAwardIncome() {}

        private int _day = default(int);
        /// <summary>
        /// A day of 3 serializes as 0x08 0x03.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"day", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        private int _lakessId = default(int);
        /// <summary>
        /// lakessId uses key 0x10. A negative value takes ten bytes because TwosComplement
        /// sign-extends it to 64 bits.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"lakessId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lakessId
        {
            get { return _lakessId; }
            set { _lakessId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
