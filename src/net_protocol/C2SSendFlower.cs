/*
 * Client request naming a target role by a 64-bit id on tag 1 and an int type on tag 2. Fields
 * with tags the class does not declare are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SSendFlower")]
    public partial class C2SSendFlower : global::ProtoBuf.IExtensible
    {
        public C2SSendFlower() {}

        private long _role_id_to = default(long);
        /// <summary>
        /// Because DefaultValue is 0, a role_id_to of 0 is left off the wire, so a receiver sees
        /// the same bytes as when the field was never set.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"role_id_to", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id_to
        {
            get { return _role_id_to; }
            set { _role_id_to = value; }
        }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
