/*
 * Holds a server-to-client message pairing a boss_id with a current_life value; both are optional
 * int fields that protobuf-net writes as fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBossCurrentLife")]
    public partial class S2CBossCurrentLife : global::ProtoBuf.IExtensible
    {
        public S2CBossCurrentLife() {}

        /// <summary>
        /// A boss_id of 0 equals the declared default, so it is left off the wire; a reader cannot
        /// tell an explicit 0 from an absent field.
        /// </summary>
        private int _boss_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"boss_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// The same default rule applies here: a current_life of 0 is not written and reads back as
        /// 0 from the initializer.
        /// </summary>
        private int _current_life = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"current_life", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_life
        {
            get { return _current_life; }
            set { _current_life = value; }
        }

        /// <summary>
        /// Unknown fields land here, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
