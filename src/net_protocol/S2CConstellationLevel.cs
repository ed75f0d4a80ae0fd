/*
 * Defines a protobuf-net message that carries a list of PBConstellationLevel entries as field 1,
 * and keeps any unrecognised fields through the IExtensible extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CConstellationLevel")]
    public class S2CConstellationLevel : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Stores fields the reader doesn't recognise; GetExtensionObject creates it only when
        /// asked to.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Readonly and created here, so the list is never null; with no setter, deserialisation
        /// adds decoded entries into this instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBConstellationLevel> _constellation_level_list = new global::System.Collections.Generic.List<PBConstellationLevel>();

        public S2CConstellationLevel() {}

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 is what goes on the wire, so changing it stops messages encoded with the current
        /// tag from mapping to this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"constellation_level_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBConstellationLevel> constellation_level_list
        {
            get { return _constellation_level_list; }
        }
    }
}
