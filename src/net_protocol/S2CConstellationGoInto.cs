/*
 * Bundles a repeated PBConstellationRune list with an optional PBConstellationScene in a
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConstellationGoInto")]
    public partial class S2CConstellationGoInto : global::ProtoBuf.IExtensible
    {
        public S2CConstellationGoInto() {}

        /// <summary>
        /// Each rune is written as its own length-delimited tag 1 entry in list order; reading
        /// appends to this readonly list, so an instance must be fresh to avoid duplicates.
        /// </summary>
        private readonly List<PBConstellationRune> _constellation_runes = new List<PBConstellationRune>();
        [ProtoMember(1, Name=@"constellation_runes", DataFormat = DataFormat.Default)]
        public List<PBConstellationRune> constellation_runes
        {
            get { return _constellation_runes; }
        }

        /// <summary>
        /// Null unless tag 2 arrives; check before dereferencing.
        /// </summary>
        private PBConstellationScene _constellation_scene = null;
        [ProtoMember(2, IsRequired = false, Name=@"constellation_scene", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBConstellationScene constellation_scene
        {
            get { return _constellation_scene; }
            set { _constellation_scene = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps unrecognised tags for re-serialisation.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
