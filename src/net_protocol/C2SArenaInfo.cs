/*
 * Protocol message with a name, an integer type and a string value, which protobuf-net maps to
 * fields 1 to 3. Empty strings and a zero type are not written. A reader that finds no field keeps
 * the initializer value, so empty and absent cannot be told apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SArenaInfo")]
    public partial class C2SArenaInfo : global::ProtoBuf.IExtensible
    {
        public C2SArenaInfo() {}

        private string _name = "";
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Inside this setter, value means the incoming argument and not this property, so the
        /// assignment stores the new text in the backing field.
        /// </summary>
        private string _value = "";
        [ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
