/*
 * Message combining a bool on tag 1 with a list of GodLight sub-messages on tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol
{
    /// <summary>
    /// The heaven of the wing data: whether it was reset, and its god lights.
    /// </summary>
    [Serializable,ProtoContract(Name=@"Heaven")]
    public class Heaven : IExtensible
    {
        private bool _isTreble;
        [ProtoMember(1, IsRequired = false, Name=@"isTreble", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isTreble
        {
            get { return _isTreble; }
            set { _isTreble = value; }
        }

        /// <summary>
        /// Each GodLight is written as its own length-delimited record behind key byte (2 &lt;&lt;
        /// 3) | 2 = 0x12. Three lights give three such records, and reading appends them to this
        /// list.
        /// </summary>
        private readonly List<GodLight> _godLightList = new List<GodLight>();
        [ProtoMember(2, Name=@"godLightList", DataFormat = DataFormat.Default)]
        public List<GodLight> godLightList
        {
            get { return _godLightList; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
