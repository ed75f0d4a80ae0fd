/*
 * Holds one gem-slot message for protobuf-net: four required integers and an optional flag, on
 * wire tags 1 to 5.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
	[Serializable, ProtoContract(Name="S2CGemSlot")]
	public class S2CGemSlot : IExtensible
	{
		private int _part_id;
		private int _gem_slot;
		private int _gem_id;
		private int _mercenary_slot;
		private bool _is_red_equip_gem;
		/// <summary>
		/// Keeps fields with undeclared tags so they survive a read and rewrite.
		/// </summary>
		private IExtension extensionObject;

		public S2CGemSlot()
		{
		}

		/// <summary>
		/// Creates the store only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }

		/// <summary>
		/// Required, so it is written even when zero; TwosComplement makes it a plain varint, so a
		/// negative value takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="part_id", DataFormat = DataFormat.TwosComplement)]
		public int part_id
		{
			get { return this._part_id; }
			set { this._part_id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="gem_slot", DataFormat = DataFormat.TwosComplement)]
		public int gem_slot
		{
			get { return this._gem_slot; }
			set { this._gem_slot = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="gem_id", DataFormat = DataFormat.TwosComplement)]
		public int gem_id
		{
			get { return this._gem_id; }
			set { this._gem_id = value; }
		}

		[ProtoMember(4, IsRequired = true, Name="mercenary_slot", DataFormat = DataFormat.TwosComplement)]
		public int mercenary_slot
		{
			get { return this._mercenary_slot; }
			set { this._mercenary_slot = value; }
		}

		/// <summary>
		/// A false value is left off the wire, and a message lacking tag 5 reads back as false.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(false), ProtoMember(5, IsRequired = false, Name="is_red_equip_gem", DataFormat = DataFormat.Default)]
		public bool is_red_equip_gem
		{
			get { return this._is_red_equip_gem; }
			set { this._is_red_equip_gem = value; }
		}
	}
}
