using System;

/// <summary>The managed side that the module's native commands call to show the dialogs.</summary>
public static class InterOp
{
    public static int GetLegendOption()
    {
        throw new NotImplementedException("LEGENDOPTIONS");
    }
}
