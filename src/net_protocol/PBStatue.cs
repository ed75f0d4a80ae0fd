/*
 * Carries a statue record as a protobuf message with area, season and occupation integers and
 * date, gateway_name and role_name strings, all handled by protobuf-net through the attributed
 * properties. The properties are bare field wrappers, and the field numbers fix the wire layout.
 * Zero integers and empty strings are not written, so a receiver sees defaults for anything left
 * unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBStatue")]
    public partial class PBStatue : global::ProtoBuf.IExtensible
    {
        public PBStatue() {}

        /// <summary>
        /// area is a varint, so values from 0 to 127 fit in one byte after the tag.
        /// </summary>
        private int _area = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"area", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int area
        {
            get { return _area; }
            set { _area = value; }
        }

        /// <summary>
        /// date is carried as free text. Nothing here parses it or checks its format, so callers
        /// own its layout.
        /// </summary>
        private string _date = "";
        [ProtoMember(2, IsRequired = false, Name=@"date", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Strings are written as UTF-8 with a length prefix. An empty string matches the
        /// DefaultValue and is skipped.
        /// </summary>
        private string _gateway_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"gateway_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string gateway_name
        {
            get { return _gateway_name; }
            set { _gateway_name = value; }
        }

        private int _occupation = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        private string _role_name = "";
        [ProtoMember(5, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private int _season = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"season", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int season
        {
            get { return _season; }
            set { _season = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
