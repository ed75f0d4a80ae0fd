/*
 * Protocol message carrying chat text with its chat type, a duration and a target roleId. The text
 * is a length-delimited UTF-8 field; the two ints and the 64-bit roleId are varints. Any field at
 * its default is left out of the encoding and reappears as that default after reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SChatMessageGM")]
    public partial class C2SChatMessageGM : global::ProtoBuf.IExtensible
    {
        public C2SChatMessageGM() {}

        private int _chat_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"chat_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int chat_type
        {
            get { return _chat_type; }
            set { _chat_type = value; }
        }

        private int _duration = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        private string _message = "";
        [ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// roleId is a long; TwosComplement on a 64-bit field keeps all 64 bits, so values beyond
        /// int range travel intact.
        /// </summary>
        private long _roleId = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// Collects fields that this class does not declare, so they are written again on the next
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
