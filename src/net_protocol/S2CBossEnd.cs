/*
 * Holds a server-to-client message that carries an is_win flag as field 1 and a repeated list of
 * PBBossEnd items as field 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBossEnd")]
    public partial class S2CBossEnd : global::ProtoBuf.IExtensible
    {
        public S2CBossEnd() {}

        /// <summary>
        /// false is the default, so a false result is left off the wire and restored as false from
        /// the initializer on read.
        /// </summary>
        private bool _is_win = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"is_win", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }

        /// <summary>
        /// The list has no setter, so protobuf-net fills this instance, and an empty list writes no
        /// bytes.
        /// </summary>
        private readonly List<PBBossEnd> _item = new List<PBBossEnd>();
        [ProtoMember(2, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBBossEnd> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
