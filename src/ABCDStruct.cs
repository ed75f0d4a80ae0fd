/*
 * Four unsigned 32-bit fields kept in declaration order in memory.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
struct ABCDStruct
{
    public UInt32 A;
    public UInt32 B;
    public UInt32 C;
    public UInt32 D;
}
