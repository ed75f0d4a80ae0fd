/*
 * Client request pairing a position with a skill id, both optional int fields on tags 1 and 2,
 * serialized by protobuf-net through the public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SSkillEquip")]
    public partial class C2SSkillEquip : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The public parameterless constructor lets protobuf-net create an empty instance before
        /// it fills the fields from the stream.
        /// </summary>
        public C2SSkillEquip() {}

        private int _pos = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _skillId = default(int);
        /// <summary>
        /// skillId keeps its camel-case wire name, but the binary format matches fields by the tag
        /// number 2, not by the name.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
