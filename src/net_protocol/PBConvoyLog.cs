/*
 * Records one log entry with exp and money amounts, an obj_name and a type code, encoded by
 * protobuf-net under tags 1 to 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBConvoyLog")]
    public partial class PBConvoyLog : global::ProtoBuf.IExtensible
    {
        public PBConvoyLog() {}

        /// <summary>
        /// exp and money are int. A negative amount is stored and sent as given, costing ten bytes
        /// as a TwosComplement varint.
        /// </summary>
        private int _exp = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _money = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        /// <summary>
        /// obj_name starts as "", so a missing tag 3 reads back as an empty string.
        /// </summary>
        private string _obj_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"obj_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string obj_name
        {
            get { return _obj_name; }
            set { _obj_name = value; }
        }

        /// <summary>
        /// type is a bare int that nothing here checks; 0 is the default and is not written.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
