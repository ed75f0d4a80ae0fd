/*
 * Groups a list of PBPandoraBoxItem entries with diamond amounts and two integer values in one
 * message, on tags 1 to 5. The scalars are optional with zero defaults and are dropped on write
 * when zero. The item list is repeated field 3 and is written between the scalars in tag order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPandoraBoxSmelt")]
    public partial class PBPandoraBoxSmelt : global::ProtoBuf.IExtensible
    {
        public PBPandoraBoxSmelt() {}

        /// <summary>
        /// Integers use TwosComplement varints, so a negative diamond change would cost ten bytes
        /// on the wire.
        /// </summary>
        private int _add_diamond_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"add_diamond_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int add_diamond_count
        {
            get { return _add_diamond_count; }
            set { _add_diamond_count = value; }
        }

        private int _diamond = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"diamond", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        /// <summary>
        /// The list is get-only and allocated at construction, so callers add to it rather than
        /// assign it. Deserializing into an existing instance appends to the entries already
        /// present.
        /// </summary>
        private readonly List<PBPandoraBoxItem> _items = new List<PBPandoraBoxItem>();
        [ProtoMember(3, Name=@"items", DataFormat = DataFormat.Default)]
        public List<PBPandoraBoxItem> items
        {
            get { return _items; }
        }

        private int _standardValue = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"standardValue", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int standardValue
        {
            get { return _standardValue; }
            set { _standardValue = value; }
        }

        private int _totalValue = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"totalValue", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int totalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
