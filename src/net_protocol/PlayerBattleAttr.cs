/*
 * Holds one snapshot of numeric battle attributes as a protobuf-net contract that can be written
 * to or read from the wire. Every value lives in a private backing field behind a property whose
 * ProtoMember attribute fixes its field number, encoding and whether it is required. Fields 1 to
 * 31 are required ints, 32 to 51 are optional ints defaulting to 0, except two repeated fields: a
 * list of PBGemResonance messages (33) and a list of ints (45). Unknown fields met while reading
 * are kept in an extension object, so they can survive a read-then-write round trip through this
 * type.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
namespace net_protocol {
    
    
    /// <summary>
    /// Serializable lets the runtime's own serializers handle the type as well; protobuf-net relies
    /// on the ProtoContract attribute below, not on this one.
    /// </summary>
    [Serializable()]
    [global::ProtoBuf.ProtoContract(Name="PlayerBattleAttr")]
    public class PlayerBattleAttr : global::ProtoBuf.IExtensible {
        
        /// <summary>
        /// The int backing fields start at 0 on construction, and the setters below store values
        /// without range checks, so negative or oversized numbers pass straight through to the
        /// encoder.
        /// </summary>
        private int _stamina;
        
        private int _strength;
        
        private int _intelligence;
        
        private int _armor;
        
        private int _physics_attack;
        
        private int _physics_defence;
        
        private int _magic_attack;
        
        private int _magic_defence;
        
        private int _life;
        
        private int _crt;
        
        private int _crt_dam;
        
        private int _tenacity;
        
        private int _broken_armour;
        
        private int _broken_dam;
        
        private int _ward;
        
        private int _ward_dam;
        
        private int _fire_dam;
        
        private int _ice_dam;
        
        private int _light_dam;
        
        private int _dark_dam;
        
        private int _fire_def;
        
        private int _ice_def;
        
        private int _light_def;
        
        private int _dark_def;
        
        private int _ele_def;
        
        private int _kick_hp;
        
        private int _suck_hp;
        
        private int _tick_hp;
        
        private int _tick_hp_pre;
        
        private int _def_hp;
        
        private int _def_dam;
        
        private int _level;
        
        /// <summary>
        /// Readonly and initialised here, so gem_resonance is never null and the deserializer fills
        /// this same list instance instead of assigning a new one.
        /// </summary>
        private readonly System.Collections.Generic.List<PBGemResonance> _gem_resonance = new System.Collections.Generic.List<PBGemResonance>();
        
        private int _combat_power;
        
        private int _fire_master;
        
        private int _ice_master;
        
        private int _light_master;
        
        private int _dark_master;
        
        private int _fire_effect;
        
        private int _ice_effect;
        
        private int _light_effect;
        
        private int _dark_effect;
        
        private int _injure_add_rate;
        
        private int _injure_sub_rate;
        
        /// <summary>
        /// Like the gem list, this is created once per instance and exposed without a setter, so
        /// callers and the deserializer add to it in place.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _gvg_buffer_ids = new System.Collections.Generic.List<int>();
        
        private int _draw_speed_sub_rate;
        
        private int _immune_hard_value;
        
        private int _fire_immune;
        
        private int _ice_immune;
        
        private int _bright_immune;
        
        private int _dark_immune;
        
        /// <summary>
        /// Starts as null and is only allocated by GetExtensionObject when unknown fields have to
        /// be stored.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// Nothing to do here: ints default to 0 and both lists come from their field initialisers,
        /// so a new instance is a valid all-zero message with empty lists.
        /// </summary>
        public PlayerBattleAttr() {
        }
        
        /// <summary>
        /// Field numbers 1 to 15 get a one-byte tag; with TwosComplement the value is a plain
        /// varint, e.g. stamina = 300 writes 08 AC 02 (tag 08, then 300 as AC 02), while any
        /// negative int is sign-extended to ten varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="stamina", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int stamina {
            get {
                return this._stamina;
            }
            set {
                this._stamina = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="strength", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int strength {
            get {
                return this._strength;
            }
            set {
                this._strength = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="intelligence", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int intelligence {
            get {
                return this._intelligence;
            }
            set {
                this._intelligence = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="armor", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int armor {
            get {
                return this._armor;
            }
            set {
                this._armor = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name="physics_attack", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int physics_attack {
            get {
                return this._physics_attack;
            }
            set {
                this._physics_attack = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired=true, Name="physics_defence", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int physics_defence {
            get {
                return this._physics_defence;
            }
            set {
                this._physics_defence = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired=true, Name="magic_attack", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int magic_attack {
            get {
                return this._magic_attack;
            }
            set {
                this._magic_attack = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(8, IsRequired=true, Name="magic_defence", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int magic_defence {
            get {
                return this._magic_defence;
            }
            set {
                this._magic_defence = value;
            }
        }
        
        /// <summary>
        /// IsRequired=true means protobuf-net writes this member even when it holds 0, so a zero
        /// life still costs its tag plus one value byte on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired=true, Name="life", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int life {
            get {
                return this._life;
            }
            set {
                this._life = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(10, IsRequired=true, Name="crt", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int crt {
            get {
                return this._crt;
            }
            set {
                this._crt = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(11, IsRequired=true, Name="crt_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int crt_dam {
            get {
                return this._crt_dam;
            }
            set {
                this._crt_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(12, IsRequired=true, Name="tenacity", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int tenacity {
            get {
                return this._tenacity;
            }
            set {
                this._tenacity = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(13, IsRequired=true, Name="broken_armour", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int broken_armour {
            get {
                return this._broken_armour;
            }
            set {
                this._broken_armour = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(14, IsRequired=true, Name="broken_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int broken_dam {
            get {
                return this._broken_dam;
            }
            set {
                this._broken_dam = value;
            }
        }
        
        /// <summary>
        /// Field 15 is the last number whose tag fits in one byte (15 &lt;&lt; 3 = 120, byte 78).
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired=true, Name="ward", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ward {
            get {
                return this._ward;
            }
            set {
                this._ward = value;
            }
        }
        
        /// <summary>
        /// From field 16 on the tag needs two bytes: (16 &lt;&lt; 3) | 0 = 128, encoded as 80 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired=true, Name="ward_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ward_dam {
            get {
                return this._ward_dam;
            }
            set {
                this._ward_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(17, IsRequired=true, Name="fire_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int fire_dam {
            get {
                return this._fire_dam;
            }
            set {
                this._fire_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(18, IsRequired=true, Name="ice_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ice_dam {
            get {
                return this._ice_dam;
            }
            set {
                this._ice_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(19, IsRequired=true, Name="light_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int light_dam {
            get {
                return this._light_dam;
            }
            set {
                this._light_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(20, IsRequired=true, Name="dark_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int dark_dam {
            get {
                return this._dark_dam;
            }
            set {
                this._dark_dam = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(21, IsRequired=true, Name="fire_def", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int fire_def {
            get {
                return this._fire_def;
            }
            set {
                this._fire_def = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(22, IsRequired=true, Name="ice_def", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ice_def {
            get {
                return this._ice_def;
            }
            set {
                this._ice_def = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(23, IsRequired=true, Name="light_def", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int light_def {
            get {
                return this._light_def;
            }
            set {
                this._light_def = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(24, IsRequired=true, Name="dark_def", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int dark_def {
            get {
                return this._dark_def;
            }
            set {
                this._dark_def = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(25, IsRequired=true, Name="ele_def", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int ele_def {
            get {
                return this._ele_def;
            }
            set {
                this._ele_def = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(26, IsRequired=true, Name="kick_hp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int kick_hp {
            get {
                return this._kick_hp;
            }
            set {
                this._kick_hp = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(27, IsRequired=true, Name="suck_hp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int suck_hp {
            get {
                return this._suck_hp;
            }
            set {
                this._suck_hp = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(28, IsRequired=true, Name="tick_hp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int tick_hp {
            get {
                return this._tick_hp;
            }
            set {
                this._tick_hp = value;
            }
        }
        
        /// <summary>
        /// Like every member from 1 to 31, this is declared required, so the writer emits it
        /// regardless of its value; reading a message that omits it leaves the backing field at 0
        /// from construction.
        /// </summary>
        [global::ProtoBuf.ProtoMember(29, IsRequired=true, Name="tick_hp_pre", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int tick_hp_pre {
            get {
                return this._tick_hp_pre;
            }
            set {
                this._tick_hp_pre = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(30, IsRequired=true, Name="def_hp", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int def_hp {
            get {
                return this._def_hp;
            }
            set {
                this._def_hp = value;
            }
        }
        
        /// <summary>
        /// Field 31 closes the required block; members after it switch to IsRequired=false with a
        /// DefaultValue.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, IsRequired=true, Name="def_dam", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int def_dam {
            get {
                return this._def_dam;
            }
            set {
                this._def_dam = value;
            }
        }
        
        /// <summary>
        /// Optional with DefaultValue 0: when level is 0 protobuf-net skips it on write, and a
        /// missing field reads back as 0, so a receiver cannot tell an explicit 0 from an absent
        /// value; a non-zero level writes tag 80 02 (32 &lt;&lt; 3 = 256) before its varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(32, IsRequired=false, Name="level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level {
            get {
                return this._level;
            }
            set {
                this._level = value;
            }
        }
        
        /// <summary>
        /// Repeated embedded messages: each PBGemResonance is written as its own length-delimited
        /// entry with tag 8A 02 ((33 &lt;&lt; 3) | 2 = 266). Having no setter, this property is
        /// filled by Add calls during reading, so merging a second payload into an existing
        /// instance appends to the items already present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33, Name="gem_resonance", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PBGemResonance> gem_resonance {
            get {
                return this._gem_resonance;
            }
        }
        
        /// <summary>
        /// Same optional rule as level: 0 is not transmitted, so only a non-zero value adds bytes
        /// to the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(34, IsRequired=false, Name="combat_power", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combat_power {
            get {
                return this._combat_power;
            }
            set {
                this._combat_power = value;
            }
        }
        
        /// <summary>
        /// The four _master members (35 to 38) share the optional, default-0 encoding, each with a
        /// two-byte tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(35, IsRequired=false, Name="fire_master", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fire_master {
            get {
                return this._fire_master;
            }
            set {
                this._fire_master = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(36, IsRequired=false, Name="ice_master", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ice_master {
            get {
                return this._ice_master;
            }
            set {
                this._ice_master = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(37, IsRequired=false, Name="light_master", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int light_master {
            get {
                return this._light_master;
            }
            set {
                this._light_master = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(38, IsRequired=false, Name="dark_master", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dark_master {
            get {
                return this._dark_master;
            }
            set {
                this._dark_master = value;
            }
        }
        
        /// <summary>
        /// Fields 39 to 42 repeat the same four-name pattern as 35 to 38 with _effect suffixes;
        /// each is independently optional and omitted from output when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(39, IsRequired=false, Name="fire_effect", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fire_effect {
            get {
                return this._fire_effect;
            }
            set {
                this._fire_effect = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(40, IsRequired=false, Name="ice_effect", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ice_effect {
            get {
                return this._ice_effect;
            }
            set {
                this._ice_effect = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(41, IsRequired=false, Name="light_effect", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int light_effect {
            get {
                return this._light_effect;
            }
            set {
                this._light_effect = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(42, IsRequired=false, Name="dark_effect", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dark_effect {
            get {
                return this._dark_effect;
            }
            set {
                this._dark_effect = value;
            }
        }
        
        /// <summary>
        /// Signed ints here too: a negative value is not the default, so it is written and, with
        /// TwosComplement, takes ten bytes after the tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(43, IsRequired=false, Name="injure_add_rate", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int injure_add_rate {
            get {
                return this._injure_add_rate;
            }
            set {
                this._injure_add_rate = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(44, IsRequired=false, Name="injure_sub_rate", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int injure_sub_rate {
            get {
                return this._injure_sub_rate;
            }
            set {
                this._injure_sub_rate = value;
            }
        }
        
        /// <summary>
        /// Repeated ints with no IsPacked option, so each element is written with its own tag: [5,
        /// 7] becomes E8 02 05 E8 02 07, six bytes, since (45 &lt;&lt; 3) | 0 = 360 encodes as E8
        /// 02. An empty list writes nothing, and duplicates are kept in order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(45, Name="gvg_buffer_ids", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> gvg_buffer_ids {
            get {
                return this._gvg_buffer_ids;
            }
        }
        
        /// <summary>
        /// Optional, default 0, field 46; the tag is (46 &lt;&lt; 3) = 368, encoded as F0 02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(46, IsRequired=false, Name="draw_speed_sub_rate", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int draw_speed_sub_rate {
            get {
                return this._draw_speed_sub_rate;
            }
            set {
                this._draw_speed_sub_rate = value;
            }
        }
        
        /// <summary>
        /// Optional, default 0, field 47: a zero value is left out of the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(47, IsRequired=false, Name="immune_hard_value", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int immune_hard_value {
            get {
                return this._immune_hard_value;
            }
            set {
                this._immune_hard_value = value;
            }
        }
        
        /// <summary>
        /// Fields 48 to 51 follow the same optional, default-0 rule as the members above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(48, IsRequired=false, Name="fire_immune", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fire_immune {
            get {
                return this._fire_immune;
            }
            set {
                this._fire_immune = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(49, IsRequired=false, Name="ice_immune", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ice_immune {
            get {
                return this._ice_immune;
            }
            set {
                this._ice_immune = value;
            }
        }
        
        /// <summary>
        /// The member name bright_immune differs in style from the light_ prefix of fields 19, 23,
        /// 37 and 41, but only field number 50 reaches the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(50, IsRequired=false, Name="bright_immune", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bright_immune {
            get {
                return this._bright_immune;
            }
            set {
                this._bright_immune = value;
            }
        }
        
        /// <summary>
        /// Highest field number in the contract; a new member has to take a number not used here,
        /// such as 52, and should be optional so that older readers, which keep unknown numbers in
        /// the extension object, still accept the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(51, IsRequired=false, Name="dark_immune", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dark_immune {
            get {
                return this._dark_immune;
            }
            set {
                this._dark_immune = value;
            }
        }
        
        /// <summary>
        /// Explicit IExtensible implementation, reached only through the interface: protobuf-net
        /// calls it with createIfMissing true when it reads a field number this class does not
        /// declare, and with false when writing, so that stored unknown fields are emitted again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // Passing the field by ref lets the shared helper create and assign the extension
            // object into this instance the first time it is needed; otherwise it returns the
            // existing one, or null if none was ever made and createIfMissing is false.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
