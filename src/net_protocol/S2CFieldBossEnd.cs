/*
 * Defines a message with a repeated PBAward list (tag 1), a bool kill_boss (tag 2) and a string
 * killer_name (tag 3).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFieldBossEnd")]
    public partial class S2CFieldBossEnd : global::ProtoBuf.IExtensible
    {
        public S2CFieldBossEnd() {}

        /// <summary>
        /// An empty awards list writes nothing and reads back as an empty list, not null.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// False is the default and is not written, so only true ever appears on the wire.
        /// </summary>
        private bool _kill_boss = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"kill_boss", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool kill_boss
        {
            get { return _kill_boss; }
            set { _kill_boss = value; }
        }

        /// <summary>
        /// Starts as an empty string, which is not sent. When tag 3 is absent the reader keeps the
        /// empty string, and any text is UTF-8 encoded.
        /// </summary>
        private string _killer_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"killer_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string killer_name
        {
            get { return _killer_name; }
            set { _killer_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
