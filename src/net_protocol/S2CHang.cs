/*
 * Groups a list of PBHangAward entries with a scene id and a total count into one protobuf-net
 * message. The awards are repeated sub-messages under tag 1, while scene_id and total_count are
 * optional varints that are omitted when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CHang")]
    public partial class S2CHang : global::ProtoBuf.IExtensible
    {
        public S2CHang() {}

        /// <summary>
        /// Getter-only and readonly, so callers add to the existing list; decoding several times
        /// into one instance keeps appending awards.
        /// </summary>
        private readonly List<PBHangAward> _awards = new List<PBHangAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBHangAward> awards
        {
            get { return _awards; }
        }

        private int _scene_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        /// <summary>
        /// total_count is sent as its own field, separate from the list, so nothing here makes it
        /// equal awards.Count.
        /// </summary>
        private int _total_count = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"total_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_count
        {
            get { return _total_count; }
            set { _total_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
