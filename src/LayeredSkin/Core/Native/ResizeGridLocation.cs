using TokenTypes;
using VectorTypes;
using TaggedKeys;
using KeyedEntries;
using LayeredSkin;
using RecordTypes;
using SizedKeys;
using SkinRegions;
using KeyedSizes;
using SizedRecords;
using BoundsTypes;
using ImageDescriptors;
using IntTriplets;
using IndexedKeys;
using MarkerTypes;
using PointerEntries;
using LinkedKeys;
using CounterTypes;

#pragma warning disable 3021, 56506

namespace LayeredSkin
{
    public enum ResizeGridLocation { TopLeft, TopRight, BottomLeft, BottomRight }
}
