/*
 * Packed header of seven 4-byte integer fields: 28 bytes, no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct WDBHeader
{
	public uint nId;
	public int nRecords;
	public int nFields;
	public int nRecordSize;
	public int nTextSize;
	public uint uVersion;
	public int nNameBufLen;
}
