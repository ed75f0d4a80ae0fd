/*
 * Carries a repeated list of S2CAuthurMapAward messages. Its wire layout matches
 * S2CAuthurMapAwardList field for field, and only the message name differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAuthurMapBatchEnd")]
    public partial class S2CAuthurMapBatchEnd : global::ProtoBuf.IExtensible
    {
        public S2CAuthurMapBatchEnd() {}

        /// <summary>
        /// Starts empty and is never null. protobuf-net appends each decoded award here in wire
        /// order.
        /// </summary>
        private readonly List<S2CAuthurMapAward> _award = new List<S2CAuthurMapAward>();
        [ProtoMember(1, Name=@"award", DataFormat = DataFormat.Default)]
        public List<S2CAuthurMapAward> award
        {
            get { return _award; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
