/*
 * Holds a server-to-client message with two optional strings, orderId as field 1 and token as
 * field 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChargeOrderId")]
    public partial class S2CChargeOrderId : global::ProtoBuf.IExtensible
    {
        public S2CChargeOrderId() {}

        /// <summary>
        /// Defaults to "" rather than null; an empty orderId is left off the wire and reads back as
        /// "".
        /// </summary>
        private string _orderId = "";
        [ProtoMember(1, IsRequired = false, Name=@"orderId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        /// <summary>
        /// Same default rule: an empty token is not sent, and a reader sees "" when it is absent.
        /// </summary>
        private string _token = "";
        [ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
