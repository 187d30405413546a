using System;
using System.Windows.Forms;
using EvraRo;

/// <summary>The managed side that the module's native commands call to show the dialogs.</summary>
public static class InterOp
{
    /// <summary>
    /// Shows CleanerDialog: its packed option when Start closed it, -1 when Koniec did.
    /// </summary>
    public static int GetCleanerOption()
    {
        using (CleanerDialog dialog = new CleanerDialog())
        {
            return dialog.ShowDialog() == DialogResult.OK ? dialog.GetOption() : -1;
        }
    }

    public static int GetLegendOption()
    {
        throw new NotImplementedException("LEGENDOPTIONS");
    }
}
