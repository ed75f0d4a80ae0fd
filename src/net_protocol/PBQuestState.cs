/*
 * Carries a quest id with a level and a state as optional protobuf integers, on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBQuestState")]
    public partial class PBQuestState : global::ProtoBuf.IExtensible
    {
        public PBQuestState() {}

        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _quest_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"quest_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quest_id
        {
            get { return _quest_id; }
            set { _quest_id = value; }
        }

        /// <summary>
        /// This is a plain int, not an enum, so unknown state numbers decode without error. Zero is
        /// the default and is left off the wire.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Extension storage is filled lazily through GetExtensionObject and keeps any fields whose
        /// tags are outside 1 to 3.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
