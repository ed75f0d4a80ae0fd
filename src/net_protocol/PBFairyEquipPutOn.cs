/*
 * Carries an equip_id, a fairy_id and a pos as three optional int fields of one protobuf message,
 * tags 1 to 3. It holds the same values as a PBFairyEquipItem plus the fairy id, but its tag
 * numbers differ. equip_id is tag 1 in both messages, while pos is tag 3 here and tag 2 there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFairyEquipPutOn")]
    public partial class PBFairyEquipPutOn : global::ProtoBuf.IExtensible
    {
        public PBFairyEquipPutOn() {}

        private int _equip_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"equip_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int equip_id
        {
            get { return _equip_id; }
            set { _equip_id = value; }
        }

        /// <summary>
        /// Zero is the default and is not written. A fairy_id of zero therefore arrives as an
        /// absent field and reads back as zero.
        /// </summary>
        private int _fairy_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"fairy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fairy_id
        {
            get { return _fairy_id; }
            set { _fairy_id = value; }
        }

        private int _pos = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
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
