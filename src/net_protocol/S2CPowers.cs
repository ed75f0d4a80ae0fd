/*
 * Two repeated int lists, npc and power, under tags 1 and 2. Neither is packed, so each number
 * carries its own tag, and nothing here ties the two lists' lengths or order together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPowers")]
    public partial class S2CPowers : global::ProtoBuf.IExtensible
    {
        public S2CPowers() {}

        /// <summary>
        /// Unpacked repeated varints: the list [3, 7] writes tag 1 twice, two bytes each, four
        /// bytes in all.
        /// </summary>
        private readonly List<int> _npc = new List<int>();
        [ProtoMember(1, Name=@"npc", DataFormat = DataFormat.TwosComplement)]
        public List<int> npc
        {
            get { return _npc; }
        }

        /// <summary>
        /// Filled by appending in wire order, independently of npc.
        /// </summary>
        private readonly List<int> _power = new List<int>();
        [ProtoMember(2, Name=@"power", DataFormat = DataFormat.TwosComplement)]
        public List<int> power
        {
            get { return _power; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
