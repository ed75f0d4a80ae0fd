/*
 * Bundles an award flag, an on flag, a room_close flag, a list of S2CGvGMember entries and a
 * ready_left_second countdown into one protobuf-net message. The scalars are optional and skipped
 * when equal to their defaults, so a receiver cannot tell a sent false or zero from an omitted
 * one. Each member entry is nested as its own length-prefixed sub-message under tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGvGGangOpen")]
    public partial class S2CGvGGangOpen : global::ProtoBuf.IExtensible
    {
        public S2CGvGGangOpen() {}

        private bool _award = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"award", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool award
        {
            get { return _award; }
            set { _award = value; }
        }

        /// <summary>
        /// Readonly list filled by appending on read; an empty list puts nothing on the wire, and
        /// the receiver still gets an empty list, not null.
        /// </summary>
        private readonly List<S2CGvGMember> _item = new List<S2CGvGMember>();
        [ProtoMember(2, Name=@"item", DataFormat = DataFormat.Default)]
        public List<S2CGvGMember> item
        {
            get { return _item; }
        }

        private bool _on = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"on", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool on
        {
            get { return _on; }
            set { _on = value; }
        }

        /// <summary>
        /// Plain varint: 30 takes one byte, while a negative value such as -1 is sign-extended to
        /// ten bytes.
        /// </summary>
        private int _ready_left_second = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"ready_left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ready_left_second
        {
            get { return _ready_left_second; }
            set { _ready_left_second = value; }
        }

        private bool _room_close = default(bool);
        [ProtoMember(5, IsRequired = false, Name=@"room_close", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool room_close
        {
            get { return _room_close; }
            set { _room_close = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
