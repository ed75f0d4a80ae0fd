/*
 * Sends the client a list of Skill entries in field 1, the only declared field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSkills")]
    public partial class S2CSkills : global::ProtoBuf.IExtensible
    {
        public S2CSkills() {}

        /// <summary>
        /// Reading into an existing instance adds to this list rather than replacing it, so clear
        /// it before reuse; an empty list sends nothing.
        /// </summary>
        private readonly List<Skill> _skills = new List<Skill>();
        [ProtoMember(1, Name=@"skills", DataFormat = DataFormat.Default)]
        public List<Skill> skills
        {
            get { return _skills; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
