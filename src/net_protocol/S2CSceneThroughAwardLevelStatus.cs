/*
 * Reports the award status of one level, with isAward and level as optional int fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughAwardLevelStatus")]
    public partial class S2CSceneThroughAwardLevelStatus : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughAwardLevelStatus() {}

        /// <summary>
        /// isAward is an int rather than a bool, so it can hold values other than 0 and 1; zero is
        /// the default and is not written.
        /// </summary>
        private int _isAward = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"isAward", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isAward
        {
            get { return _isAward; }
            set { _isAward = value; }
        }

        /// <summary>
        /// A zero level is omitted on the wire and reads back as zero.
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
