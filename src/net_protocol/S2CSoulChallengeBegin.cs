/*
 * Holds a two-field protobuf message that protobuf-net reads and writes by field number:
 * challengeSoul as field 1 and scene_id as field 2, both varint-encoded ints. Each field defaults
 * to 0. A field equal to its DefaultValue is left off the wire, so a received 0 and an absent
 * field look the same to a reader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulChallengeBegin")]
    public partial class S2CSoulChallengeBegin : global::ProtoBuf.IExtensible
    {
        public S2CSoulChallengeBegin() {}

        private int _challengeSoul = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"challengeSoul", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int challengeSoul
        {
            get { return _challengeSoul; }
            set { _challengeSoul = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
