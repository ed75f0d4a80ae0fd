/*
 * Carries a repeated int list and two ints as protobuf fields 1 to 3 for protobuf-net. The list is
 * filled by adding to it, and state and harvest fall back to 0 when they are absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulCollectInfo")]
    public partial class S2CSoulCollectInfo : global::ProtoBuf.IExtensible
    {
        public S2CSoulCollectInfo() {}

        /// <summary>
        /// Has no setter, so a message reused for another deserialize call keeps its earlier
        /// elements unless it is cleared first.
        /// </summary>
        private readonly List<int> _hole_soul_ids = new List<int>();
        [ProtoMember(1, Name=@"hole_soul_ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> hole_soul_ids
        {
            get { return _hole_soul_ids; }
        }

        /// <summary>
        /// Under TwosComplement a negative value encodes as a ten-byte varint, while 0 is not
        /// written at all.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _harvest = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"harvest", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int harvest
        {
            get { return _harvest; }
            set { _harvest = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
