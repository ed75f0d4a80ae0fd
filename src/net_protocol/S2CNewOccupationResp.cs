/*
 * Pairs quest_id with upgraded_occupation in one protobuf message. Both are optional varint ints
 * under tags 1 and 2, and a missing field reads back as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CNewOccupationResp")]
    public partial class S2CNewOccupationResp : global::ProtoBuf.IExtensible
    {
        public S2CNewOccupationResp() {}

        /// <summary>
        /// 0 is both the default and the unset value, so code that reads this message cannot tell a
        /// zero quest_id from an omitted one.
        /// </summary>
        private int _quest_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"quest_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quest_id
        {
            get { return _quest_id; }
            set { _quest_id = value; }
        }

        /// <summary>
        /// Tag 2 is written only when its value is non-zero. Nothing here checks it against
        /// quest_id.
        /// </summary>
        private int _upgraded_occupation = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"upgraded_occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int upgraded_occupation
        {
            get { return _upgraded_occupation; }
            set { _upgraded_occupation = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
