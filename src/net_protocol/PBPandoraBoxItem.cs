/*
 * Describes one item as a string payload plus an integer id, quantity and position, on tags 1 to
 * 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPandoraBoxItem")]
    public partial class PBPandoraBoxItem : global::ProtoBuf.IExtensible
    {
        public PBPandoraBoxItem() {}

        /// <summary>
        /// Starts as an empty string rather than null. An empty value matches the declared default,
        /// so it is not written. Strings go on the wire as length-prefixed UTF-8.
        /// </summary>
        private string _item_data = "";
        [ProtoMember(1, IsRequired = false, Name=@"item_data", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string item_data
        {
            get { return _item_data; }
            set { _item_data = value; }
        }

        private int _item_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// As with the other ints, a count of zero is dropped on write and reads back as zero.
        /// </summary>
        private int _item_num = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"item_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_num
        {
            get { return _item_num; }
            set { _item_num = value; }
        }

        /// <summary>
        /// The same rule applies here, so position 0 is never sent explicitly.
        /// </summary>
        private int _pos = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
