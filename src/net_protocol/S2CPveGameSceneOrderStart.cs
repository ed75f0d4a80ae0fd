/*
 * Carries a single optional int, scene_order, under tag 1. When it is 0, the message body is empty
 * on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveGameSceneOrderStart")]
    public partial class S2CPveGameSceneOrderStart : global::ProtoBuf.IExtensible
    {
        public S2CPveGameSceneOrderStart() {}

        /// <summary>
        /// A TwosComplement varint. Readers get 0 both for an explicit 0 and for a missing field.
        /// </summary>
        private int _scene_order = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"scene_order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_order
        {
            get { return _scene_order; }
            set { _scene_order = value; }
        }

        /// <summary>
        /// Keeps unknown tags from the wire so that a later write reproduces them. It is allocated
        /// only when requested.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
