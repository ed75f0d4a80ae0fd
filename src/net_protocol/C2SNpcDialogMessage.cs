/*
 * Request naming a dialog id and an NPC id as int varints under tags 1 and 2. Zero values are not
 * written and read back as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SNpcDialogMessage")]
    public partial class C2SNpcDialogMessage : global::ProtoBuf.IExtensible
    {
        public C2SNpcDialogMessage() {}

        private int _dialog_id = default(int);
        /// <summary>
        /// A dialog_id of 12 encodes as 0x08 0x0C.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"dialog_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dialog_id
        {
            get { return _dialog_id; }
            set { _dialog_id = value; }
        }

        private int _npc_id = default(int);
        /// <summary>
        /// npc_id uses key 0x10. A negative value takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"npc_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int npc_id
        {
            get { return _npc_id; }
            set { _npc_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
