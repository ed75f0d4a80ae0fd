/*
 * Bundles a repeated list of PBGodPowerAttribute messages, two ints and a repeated list of ints
 * into one protobuf message for protobuf-net. Both lists are getter-only and are filled by
 * appending during reading, so reusing an instance without clearing them accumulates entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGodPowerEquip")]
    public partial class PBGodPowerEquip : global::ProtoBuf.IExtensible
    {
        public PBGodPowerEquip() {}

        private readonly List<PBGodPowerAttribute> _godPowerAttr = new List<PBGodPowerAttribute>();
        [ProtoMember(1, Name=@"godPowerAttr", DataFormat = DataFormat.Default)]
        public List<PBGodPowerAttribute> godPowerAttr
        {
            get { return _godPowerAttr; }
        }

        private int _group = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        private int _open_size = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"open_size", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open_size
        {
            get { return _open_size; }
            set { _open_size = value; }
        }

        /// <summary>
        /// The int list is not packed, so each element carries its own header byte 0x20; the values
        /// 1, 2, 3 encode as 20 01 20 02 20 03. Zeros in the list are still written, unlike the
        /// single int fields, which are skipped when zero.
        /// </summary>
        private readonly List<int> _resonate_ids = new List<int>();
        [ProtoMember(4, Name=@"resonate_ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> resonate_ids
        {
            get { return _resonate_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
