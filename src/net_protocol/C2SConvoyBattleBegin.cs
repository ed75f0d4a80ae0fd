/*
 * Protocol message for a convoy battle, holding two 64-bit ids, other_id and result_id, and an int
 * type, as optional fields 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SConvoyBattleBegin")]
    public partial class C2SConvoyBattleBegin : global::ProtoBuf.IExtensible
    {
        public C2SConvoyBattleBegin() {}

        /// <summary>
        /// Both ids are longs written as varints. Zero is the default and is never sent, so an id
        /// of 0 cannot be told from a missing one.
        /// </summary>
        private long _other_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"other_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long other_id
        {
            get { return _other_id; }
            set { _other_id = value; }
        }

        private long _result_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"result_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long result_id
        {
            get { return _result_id; }
            set { _result_id = value; }
        }

        /// <summary>
        /// type is field 3; like the ids, it falls back to 0 when absent.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps unknown fields so that they are written out again unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
