/*
 * Protobuf message for C2SRooomCreate with a required room_type at tag 1 and two optional members,
 * room_name and dest_id.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomCreate")]
    public class C2SRooomCreate : IExtensible
    {
        private int _room_type;
        [ProtoMember(1, IsRequired = true, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }
	
        private string _room_name = "";
        /// <summary>
        /// room_name starts as "" and carries a matching DefaultValue. protobuf-net omits it while
        /// it is empty, and a reader that never sees tag 2 keeps the "" initializer.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"room_name", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string room_name
        {
            get { return _room_name; }
            set { _room_name = value; }
        }
	
        private int _dest_id;
        /// <summary>
        /// dest_id defaults to 0 and is omitted while 0, so on the wire an explicit 0 and an unset
        /// value look the same.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"dest_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dest_id
        {
            get { return _dest_id; }
            set { _dest_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
