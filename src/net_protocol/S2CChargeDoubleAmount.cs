/*
 * Holds a server-to-client message with two repeated lists (PBDoubleAmount sub-messages and plain
 * int charge_amount values) and an open flag. Fields are numbered 1 to 3, and the flag is omitted
 * when false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChargeDoubleAmount")]
    public partial class S2CChargeDoubleAmount : global::ProtoBuf.IExtensible
    {
        public S2CChargeDoubleAmount() {}

        /// <summary>
        /// The getter-only list is appended to during deserialization; each PBDoubleAmount is its
        /// own sub-message.
        /// </summary>
        private readonly List<PBDoubleAmount> _award_amount = new List<PBDoubleAmount>();
        [ProtoMember(1, Name=@"award_amount", DataFormat = DataFormat.Default)]
        public List<PBDoubleAmount> award_amount
        {
            get { return _award_amount; }
        }

        /// <summary>
        /// Not marked packed, so each int is written with its own field-2 tag, with negatives
        /// taking ten bytes.
        /// </summary>
        private readonly List<int> _charge_amount = new List<int>();
        [ProtoMember(2, Name=@"charge_amount", DataFormat = DataFormat.TwosComplement)]
        public List<int> charge_amount
        {
            get { return _charge_amount; }
        }

        /// <summary>
        /// false is the default and is not written, so a reader cannot tell false from absent.
        /// </summary>
        private bool _open = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"open", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool open
        {
            get { return _open; }
            set { _open = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
