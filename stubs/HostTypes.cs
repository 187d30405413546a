// Stand-in: the CAD host's API types (sds.dll / rx.dll headers) and the C/C++ runtime's types that
// Module1 names. They are opaque here except sds_resbuf, whose 32-bit layout the stand-in host
// library (stubs/sdshost.c) shares.
using System.Runtime.InteropServices;

public struct OdRxObject { }
public struct OdRxObjectPtr { }
public struct OdRxClass { }
public struct OdRxModule { }
public struct OdString { }
public struct OdEdCommandContext { }
public struct HINSTANCE__ { }
public struct HWND__ { }

public static class OdRx
{
    public enum Ordering { kLessThan = -1, kEqual = 0, kGreaterThan = 1, kNotOrderable = 2 }
}

/// <summary>The host's command stack handed back by odedRegCmds.</summary>
public struct OdEdCommandStackPtr { }

/// <summary>A host object: counter at offset 4, data pointer at offset 8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct OdEdCommandStack { }

/// <summary>A result buffer as a 32-bit host lays it out: next link, group code, value union.</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
public unsafe struct sds_resbuf
{
    [FieldOffset(0)] public int rbnext;
    [FieldOffset(4)] public short restype;
    [FieldOffset(8)] public double rreal;
    [FieldOffset(8)] public fixed double rpoint[3];
    [FieldOffset(8)] public short rint;
    [FieldOffset(8)] public int rstring;
    [FieldOffset(8)] public int rlong;
}

public struct localeinfo_struct { }
public struct _s__ThrowInfo { }
public struct _EXCEPTION_POINTERS { }

namespace std
{
    public struct ios_base { }
    public struct locale { }
    public struct wios { }
    public struct wostream { }
    public struct wstringbuf { }
    public struct wstreambuf { }
}

/// <summary>An entity or selection set name: two ints.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct ads_name
{
    public int id;
    public int unused;
}
