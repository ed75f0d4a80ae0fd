/*
 * Defines a protobuf-net message for a soul record: a required soul_id plus optional pos, exp,
 * level and quality_Value, each encoded as a two's-complement varint. The extension field lets
 * unknown fields be held through ProtoBuf.Extensible.
 */
using System;

namespace net_protocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"PBSoul")]
    public class PBSoul : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;

        public PBSoul() {}

        /// <summary>
        /// Marked required, so protobuf-net writes it even when it is zero.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"soul_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int soul_id { get; set; }

        /// <summary>
        /// With a default of zero, an optional field equal to zero is left out on write, and a
        /// reader sees zero.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"pos", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int pos { get; set; }

        [global::System.ComponentModel.DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long exp { get; set; }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level { get; set; }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"quality_Value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int quality_Value { get; set; }

        #region IExtensible implementation
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The backing extension is created lazily, only when createIfMissing is true.
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        }
        #endregion
    }
}
