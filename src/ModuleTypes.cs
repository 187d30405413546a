using System.Runtime.InteropServices;

/// <summary>The module object that createModule creates and the host initialises, unloads and releases.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct MyDrxModule { }

internal class CLegendModule
{
    /// <summary>A legend list node: name slot at 0, text slot at 4, six doubles at 8..48, next at
    /// 56, flag byte at 60.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct BlockElem { }
}

/// <summary>A held string: one 4-byte slot pointing at the string's copy.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CString_ads_u_val { }

/// <summary>A plain value copied from a resbuf's value union.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CSimple_ads_u_val { }
