/*
 * Pairs a ceil and floor integer with a desc string as a protobuf message handled by protobuf-net.
 * The properties only store values, and nothing checks that floor and ceil are in order. Zero
 * integers and the empty string are defaults and are not written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBWorldRankPointParam")]
    public partial class PBWorldRankPointParam : global::ProtoBuf.IExtensible
    {
        public PBWorldRankPointParam() {}

        private int _ceil = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"ceil", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ceil
        {
            get { return _ceil; }
            set { _ceil = value; }
        }

        /// <summary>
        /// desc sits at field 2, between the two bounds. protobuf-net writes members in
        /// field-number order, so the wire order is ceil, desc, floor.
        /// </summary>
        private string _desc = "";
        [ProtoMember(2, IsRequired = false, Name=@"desc", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        private int _floor = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"floor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int floor
        {
            get { return _floor; }
            set { _floor = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
