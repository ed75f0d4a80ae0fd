/*
 * Message with an int id, an int status and a list of Barrier sub-messages on tags 1 to 3, all
 * handled by protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// One hell map of the wing data: its id, state and the state of its stages.
    /// </summary>
    [Serializable,ProtoContract(Name=@"Hell")]
    public class Hell : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _status;
        [ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The list is created with the object and has no setter, so it is never null. Each Barrier
        /// is sent as a separate record behind key byte (3 &lt;&lt; 3) | 2 = 0x1A, and an empty
        /// list writes nothing.
        /// </summary>
        private readonly List<Barrier> _barrierList = new List<Barrier>();
        [ProtoMember(3, Name=@"barrierList", DataFormat = DataFormat.Default)]
        public List<Barrier> barrierList
        {
            get { return _barrierList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
