/*
 * Message holding three optional ints on tags 1 to 3, read and written by protobuf-net through
 * plain properties. Heaven keeps a list of these.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// One god light of the heaven: its id, type and state.
    /// </summary>
    [Serializable,ProtoContract(Name=@"GodLight")]
    public class GodLight : IExtensible
    {
        /// <summary>
        /// The backing fields have no initializer, so a new object starts at 0 for all three. That
        /// matches the declared defaults, which are left off the wire.
        /// </summary>
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _type;
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _status;
        [ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Tags read from the stream that this class does not declare are kept here, so writing the
        /// object again does not drop them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
