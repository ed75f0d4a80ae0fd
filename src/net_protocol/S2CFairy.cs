/*
 * Defines a message with an int exp (tag 1), a repeated PBFairy list (tag 2) and an int
 * tree_index_id (tag 3).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFairy")]
    public partial class S2CFairy : global::ProtoBuf.IExtensible
    {
        public S2CFairy() {}

        /// <summary>
        /// Omitted when zero; negative values are sign-extended to ten bytes on the wire.
        /// </summary>
        private int _exp = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        /// <summary>
        /// The list sits between two scalars by tag number. The writer emits fields in tag order,
        /// but the reader accepts them in any order.
        /// </summary>
        private readonly List<PBFairy> _fairys = new List<PBFairy>();
        [ProtoMember(2, Name=@"fairys", DataFormat = DataFormat.Default)]
        public List<PBFairy> fairys
        {
            get { return _fairys; }
        }

        private int _tree_index_id = default(int);
        /// <summary>
        /// Zero is the default and is not sent, so a tree index of 0 cannot be told apart from a
        /// missing value.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"tree_index_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int tree_index_id
        {
            get { return _tree_index_id; }
            set { _tree_index_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
