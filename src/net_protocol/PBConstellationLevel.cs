/*
 * Pairs an id with a level as one protobuf message using tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBConstellationLevel")]
    public partial class PBConstellationLevel : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this constructor when decoding, and the field initializers set every
        /// default.
        /// </summary>
        public PBConstellationLevel() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// A level of 0 matches DefaultValue and is skipped, so a message holding only an id
        /// decodes with level 0.
        /// </summary>
        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
