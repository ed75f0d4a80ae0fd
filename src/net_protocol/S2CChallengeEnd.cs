/*
 * Holds a server-to-client message that wraps a single optional S2CChallenge as field 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChallengeEnd")]
    public partial class S2CChallengeEnd : global::ProtoBuf.IExtensible
    {
        public S2CChallengeEnd() {}

        /// <summary>
        /// The whole S2CChallenge is written as one length-delimited sub-message; when it is null
        /// nothing is sent and a reader sees null.
        /// </summary>
        private S2CChallenge _challenge = null;
        [ProtoMember(1, IsRequired = false, Name=@"challenge", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CChallenge challenge
        {
            get { return _challenge; }
            set { _challenge = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
