using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGodPowerEquipOpenSize")]
    public partial class S2CGodPowerEquipOpenSize : global::ProtoBuf.IExtensible
    {
        public S2CGodPowerEquipOpenSize() {}

        /// <summary>
        /// The list is created with the message and has no setter, so callers fill it with Add
        /// instead of assigning a new list.
        /// </summary>
        private readonly List<PBGodPowerEquipOpenSize> _equipOpenSize = new List<PBGodPowerEquipOpenSize>();
        [ProtoMember(1, Name=@"equipOpenSize", DataFormat = DataFormat.Default)]
        public List<PBGodPowerEquipOpenSize> equipOpenSize
        {
            get { return _equipOpenSize; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
