/*
 * Declares seventeen internal value structs, each in its own namespace and none with methods. Nine
 * of them begin with a KeyRecord field, followed by sizes, bounds, an index, flags, a value or a
 * pointer. Default sequential layout means field order fixes each struct's memory order. SizedKey
 * and BoxedRecord have identical fields, and KeyedSize adds Depth, yet all three are separate
 * types that do not convert into each other. ImageDescriptor nests a Vector3, an IntTriplet and a
 * Guid.
 */
using System;

namespace RecordTypes
{
    /// <summary>
    /// Twelve bytes in total: a 4-byte int followed by two 4-byte uints.
    /// </summary>
    internal struct KeyRecord
    {
        public int Id;
        public uint LowPart;
        public uint HighPart;
    }
}

namespace KeyedEntries
{
    internal struct KeyedEntry
    {
        public RecordTypes.KeyRecord Key;
        public int Value;
    }
}

namespace SizedKeys
{
    internal struct SizedKey
    {
        public RecordTypes.KeyRecord Key;
        public int Width;
        public int Height;
    }
}

namespace SkinRegions
{
    internal struct SkinRegion
    {
        public RecordTypes.KeyRecord Key;
        public LayeredSkin.RECT Bounds;
    }
}

namespace CounterTypes
{
    internal struct Counter
    {
        public int Value;
    }
}

namespace MarkerTypes
{
    internal struct Marker
    {
        public int Offset;
    }
}

namespace TaggedKeys
{
    internal struct TaggedKey
    {
        public RecordTypes.KeyRecord Key;
        public int Flags;
    }
}

namespace PointerEntries
{
    /// <summary>
    /// The IntPtr field makes the size platform dependent. A 32-bit process uses 12 + 4 = 16 bytes.
    /// A 64-bit process uses 12 + 4 padding + 8 = 24 bytes.
    /// </summary>
    internal struct PointerEntry
    {
        public RecordTypes.KeyRecord Key;
        public IntPtr Pointer;
    }
}

namespace SizedRecords
{
    internal struct BoxedRecord
    {
        public RecordTypes.KeyRecord Key;
        public int Width;
        public int Height;
    }
}

namespace LinkedKeys
{
    internal struct LinkedKey
    {
        public RecordTypes.KeyRecord Key;
        public int Index;
    }
}

namespace TokenTypes
{
    internal struct Token
    {
        public int Value;
    }
}

namespace VectorTypes
{
    internal struct Vector3
    {
        public int X;
        public int Y;
        public int Z;
    }
}

namespace BoundsTypes
{
    /// <summary>
    /// Four ints take 16 bytes, and the two shorts share one 4-byte slot before Extra, giving 24
    /// bytes in all.
    /// </summary>
    internal struct BoundsInfo
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public short Kind;
        public short Level;
        public int Extra;
    }
}

namespace IndexedKeys
{
    internal struct IndexedKey
    {
        public RecordTypes.KeyRecord Key;
        public int Index;
    }
}

namespace IntTriplets
{
    internal struct IntTriplet
    {
        public int First;
        public int Second;
        public int Third;
    }
}

namespace KeyedSizes
{
    internal struct KeyedSize
    {
        public RecordTypes.KeyRecord Key;
        public int Width;
        public int Height;
        public int Depth;
    }
}

namespace ImageDescriptors
{
    /// <summary>
    /// The field sizes add up to 84 bytes (4 + 4 + 12 + 12 + 16 + 12 + 16 + 4 + 4) with no padding,
    /// since every member aligns to 4.
    /// </summary>
    internal struct ImageDescriptor
    {
        public int Flags;
        public int Version;
        public VectorTypes.Vector3 Position;
        public int Width;
        public int Height;
        public int Depth;
        public int Offset;
        public int Stride;
        public int Count;
        public int Length;
        public IntTriplets.IntTriplet Extent;
        public Guid Identifier;
        public int Reserved;
        public int Padding;
    }
}
