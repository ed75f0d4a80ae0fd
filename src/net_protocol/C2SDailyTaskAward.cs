/*
 * Protocol message for a daily task award, holding a 64-bit activity id, an int task id and an int
 * xml_value as optional varint fields 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SDailyTaskAward")]
    public partial class C2SDailyTaskAward : global::ProtoBuf.IExtensible
    {
        public C2SDailyTaskAward() {}

        /// <summary>
        /// activity_id is a long while task_id is an int, so a task id above int range cannot be
        /// expressed in this message.
        /// </summary>
        private long _activity_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }

        private int _task_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"task_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }

        /// <summary>
        /// xml_value is passed through as set; zero is dropped from the encoding and reads back as
        /// zero.
        /// </summary>
        private int _xml_value = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"xml_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int xml_value
        {
            get { return _xml_value; }
            set { _xml_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
