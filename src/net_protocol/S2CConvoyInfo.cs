/*
 * Carries four ints under tags 1 to 4 for protobuf-net, keeping tags it does not know.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyInfo")]
    public partial class S2CConvoyInfo : global::ProtoBuf.IExtensible
    {
        public S2CConvoyInfo() {}

        private int _extra_exp = default(int);
        /// <summary>
        /// Omitted when 0, so a zero extra_exp and an absent one look alike to the reader.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"extra_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int extra_exp
        {
            get { return _extra_exp; }
            set { _extra_exp = value; }
        }

        private int _star = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private int _time_up = default(int);
        /// <summary>
        /// Varint int keyed 0x18: a time_up of 3600 encodes as two bytes, 0x90 0x1C, after the key.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"time_up", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int time_up
        {
            get { return _time_up; }
            set { _time_up = value; }
        }

        private int _define_times = default(int);
        /// <summary>
        /// Tag 4, key 0x20; negative values take ten bytes on the wire.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"define_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int define_times
        {
            get { return _define_times; }
            set { _define_times = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member: reachable only through the interface, and the store is made
        /// on first request with createIfMissing true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
