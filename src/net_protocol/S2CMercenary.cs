/*
 * Holds two optional sub-messages, a PBMercenaryBattleAttr on tag 1 and a PBMercenary on tag 2,
 * each written length-prefixed only when not null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenary")]
    public partial class S2CMercenary : global::ProtoBuf.IExtensible
    {
        public S2CMercenary() {}

        /// <summary>
        /// Defaults to null and stays null when the field is absent on read, so callers must check
        /// before dereferencing battleAttr or mercenary.
        /// </summary>
        private PBMercenaryBattleAttr _battleAttr = null;
        [ProtoMember(1, IsRequired = false, Name=@"battleAttr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBMercenaryBattleAttr battleAttr
        {
            get { return _battleAttr; }
            set { _battleAttr = value; }
        }

        /// <summary>
        /// A sub-message that is present but empty decodes as a non-null instance with default
        /// fields, unlike an absent one, which stays null.
        /// </summary>
        private PBMercenary _mercenary = null;
        [ProtoMember(2, IsRequired = false, Name=@"mercenary", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBMercenary mercenary
        {
            get { return _mercenary; }
            set { _mercenary = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
