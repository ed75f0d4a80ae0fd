using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGroupGameEnterNotify")]
    public partial class S2CGroupGameEnterNotify : global::ProtoBuf.IExtensible
    {
        public S2CGroupGameEnterNotify() {}

        /// <summary>
        /// Null by default and skipped on write, so a message with no player set is empty and the
        /// receiver must check for null.
        /// </summary>
        private PlayerAttr _player = null;
        [ProtoMember(1, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player
        {
            get { return _player; }
            set { _player = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
