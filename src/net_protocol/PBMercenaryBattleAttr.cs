/*
 * Pairs a nested PlayerBattleAttr with an integer slot, on tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBMercenaryBattleAttr")]
    public partial class PBMercenaryBattleAttr : global::ProtoBuf.IExtensible
    {
        public PBMercenaryBattleAttr() {}

        /// <summary>
        /// Nested message whose default is null. A null value is left off the wire, so readers must
        /// check for null before using it.
        /// </summary>
        private PlayerBattleAttr _attr = null;
        [ProtoMember(1, IsRequired = false, Name=@"attr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerBattleAttr attr
        {
            get { return _attr; }
            set { _attr = value; }
        }

        /// <summary>
        /// Zero is the default and is not written, so slot 0 and an absent slot look the same to
        /// the receiver.
        /// </summary>
        private int _slot = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
