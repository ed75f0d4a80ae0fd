/*
 * Sends five integers together as one protobuf message through protobuf-net. Each is an
 * independent optional varint field, and an instance with every field zero serializes to an empty
 * byte array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGodPowerMove")]
    public partial class PBGodPowerMove : global::ProtoBuf.IExtensible
    {
        public PBGodPowerMove() {}

        private int _dest_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"dest_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dest_id
        {
            get { return _dest_id; }
            set { _dest_id = value; }
        }

        /// <summary>
        /// from, group and src_id sit at tags 2, 3 and 4, and to sits at tag 5. protobuf-net writes
        /// fields in tag order, so an instance with from 1 and to 2 encodes as 10 01 28 02.
        /// </summary>
        private int _from = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"from", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int from
        {
            get { return _from; }
            set { _from = value; }
        }

        private int _group = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Merging bytes into an existing instance does not reset fields missing from the input.
        /// Any tag the new bytes lack keeps its earlier value.
        /// </summary>
        private int _src_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"src_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int src_id
        {
            get { return _src_id; }
            set { _src_id = value; }
        }

        private int _to = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"to", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int to
        {
            get { return _to; }
            set { _to = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
