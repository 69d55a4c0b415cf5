/*
 * Declares fixed binary layouts for native interop. Most structs use Pack=1, so fields sit back to
 * back with no padding and a struct's size is the sum of its field sizes. The two structs without
 * the attribute use default sequential layout, and their fields already fall on natural
 * boundaries. Several structs nest others: SectionRecord embeds TableHeader, and both header-sized
 * structs end with sixteen DualOffset entries.
 */
using System.Runtime.InteropServices;

internal static class NativeLayouts {
    /// <summary>
    /// Default sequential layout: the 8-byte Timestamp at offset 0 keeps every later field aligned,
    /// giving 40 bytes in total.
    /// </summary>
    public struct ImageInfo {
		public long Timestamp;
		public uint Flags;
		public uint Reserved1;
		public uint Reserved2;
		public uint Size;
		public uint Offset;
		public uint Attributes;
		public ushort MajorVersion;
		public ushort MinorVersion;
		public uint Checksum;
	}
    /// <summary>
    /// Packed: a 4-byte Start followed by a 20-byte TableHeader, 24 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SectionRecord {
		public uint Start;
		public NativeLayouts.TableHeader Range;
	}
    /// <summary>
    /// Packed: thirty 2-byte slots take 60 bytes, so Checksum starts at offset 60 and the struct is
    /// 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct ExecutableHeader {
		public ushort Slot01;
		public ushort Slot02;
		public ushort Slot03;
		public ushort Slot04;
		public ushort Slot05;
		public ushort Slot06;
		public ushort Slot07;
		public ushort Slot08;
		public ushort Slot09;
		public ushort Slot10;
		public ushort Slot11;
		public ushort Slot12;
		public ushort Slot13;
		public ushort Slot14;
		public ushort Slot15;
		public ushort Slot16;
		public ushort Slot17;
		public ushort Slot18;
		public ushort Slot19;
		public ushort Slot20;
		public ushort Slot21;
		public ushort Slot22;
		public ushort Slot23;
		public ushort Slot24;
		public ushort Slot25;
		public ushort Slot26;
		public ushort Slot27;
		public ushort Slot28;
		public ushort Slot29;
		public ushort Slot30;
		public uint Checksum;
	}
	/// <summary>
	/// Default sequential layout: two uints, two ushorts, then seven uints, 40 bytes with no
	/// padding needed.
	/// </summary>
	public struct Descriptor {
		public uint Id;
		public uint Length;
		public ushort Kind;
		public ushort Option;
		public uint Base;
		public uint Limit;
		public uint Start;
		public uint End;
		public uint Mask;
		public uint Spare;
		public uint Extra;
	}
	/// <summary>
	/// Packed pair of uints, 8 bytes; sixteen of them fill 128 bytes in each struct that embeds
	/// them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct DualOffset {
		public uint Low;
		public uint High;
	}
	/// <summary>
	/// Packed, 240 bytes in total: the first 4 bytes are a ushort and two bytes, and Base starts at
	/// offset 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct ExtendedHeader {
		public ushort Magic;
		public byte Major;
		public byte Minor;
		public uint Flags;
		public uint Reserved;
		public uint Address;
		public uint Size;
		public uint Align;
		public ulong Base;
		public uint Count;
		public uint Limit;
		public ushort Kind;
		public ushort Code;
		public ushort Index;
		public ushort Group;
		public ushort Level;
		public ushort Mode;
		public uint Hash;
		public uint Seed;
		public uint Salt;
		public uint Tag;
		public ushort Channel;
		public ushort Port;
		public ulong Key;
		public ulong Nonce;
		public ulong Iv;
		public ulong Cookie;
		public uint Generation;
		public uint Revision;
		/// <summary>
		/// The sixteen DualOffset fields begin at offset 112 and run to the end.
		/// </summary>
		public NativeLayouts.DualOffset Primary;
		public NativeLayouts.DualOffset Secondary;
		public NativeLayouts.DualOffset Tertiary;
		public NativeLayouts.DualOffset Quaternary;
		public NativeLayouts.DualOffset Fifth;
		public NativeLayouts.DualOffset Sixth;
		public NativeLayouts.DualOffset Seventh;
		public NativeLayouts.DualOffset Eighth;
		public NativeLayouts.DualOffset Ninth;
		public NativeLayouts.DualOffset Tenth;
		public NativeLayouts.DualOffset Eleventh;
		public NativeLayouts.DualOffset Twelfth;
		public NativeLayouts.DualOffset Thirteenth;
		public NativeLayouts.DualOffset Fourteenth;
		public NativeLayouts.DualOffset Fifteenth;
		public NativeLayouts.DualOffset Sixteenth;
	}
	/// <summary>
	/// Packed: two ushorts, three uints and two ushorts, 20 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TableHeader {
		public ushort Kind;
		public ushort Version;
		public uint Start;
		public uint Stop;
		public uint Step;
		public ushort Left;
		public ushort Right;
	}
	/// <summary>
	/// Packed, 224 bytes in total; Tau, the first of the sixteen DualOffset fields, begins at
	/// offset 96.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct ExtendedTable {
		public ushort Code;
		public byte Major;
		public byte Minor;
		public uint Size;
		public uint Offset;
		public uint Base;
		public uint Limit;
		public uint Start;
		public uint End;
		public uint Mask;
		public uint Count;
		public uint Total;
		public ushort Alpha;
		public ushort Beta;
		public ushort Gamma;
		public ushort Delta;
		public ushort Epsilon;
		public ushort Zeta;
		public uint Eta;
		public uint Theta;
		public uint Iota;
		public uint Kappa;
		public ushort Lambda;
		public ushort Mu;
		public uint Nu;
		public uint Xi;
		public uint Omicron;
		public uint Pi;
		public uint Rho;
		public uint Sigma;
		public NativeLayouts.DualOffset Tau;
		public NativeLayouts.DualOffset Upsilon;
		public NativeLayouts.DualOffset Phi;
		public NativeLayouts.DualOffset Chi;
		public NativeLayouts.DualOffset Psi;
		public NativeLayouts.DualOffset Omega;
		public NativeLayouts.DualOffset Alt1;
		public NativeLayouts.DualOffset Alt2;
		public NativeLayouts.DualOffset Alt3;
		public NativeLayouts.DualOffset Alt4;
		public NativeLayouts.DualOffset Alt5;
		public NativeLayouts.DualOffset Alt6;
		public NativeLayouts.DualOffset Alt7;
		public NativeLayouts.DualOffset Alt8;
		public NativeLayouts.DualOffset Alt9;
		public NativeLayouts.DualOffset Alt10;
	}
}
