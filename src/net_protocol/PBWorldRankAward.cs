/*
 * Binds a list of PBAward entries to a ceil and floor pair as a protobuf message, read and written
 * by protobuf-net. The class stores both bounds without checking their order or whether they are
 * inclusive, so that reading is left to the code that uses them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBWorldRankAward")]
    public partial class PBWorldRankAward : global::ProtoBuf.IExtensible
    {
        public PBWorldRankAward() {}

        /// <summary>
        /// Created once and never replaced, so it is never null. Decoding adds to it, and an empty
        /// list writes nothing.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private int _ceil = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"ceil", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ceil
        {
            get { return _ceil; }
            set { _ceil = value; }
        }

        private int _floor = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"floor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int floor
        {
            get { return _floor; }
            set { _floor = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
