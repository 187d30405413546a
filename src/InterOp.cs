using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Shows SchemaDialog; on Wstaw, the chosen symbol's file name from GetConfig.
    /// </summary>
    public static bool GetSchemaSymbol(string directory, ObroTiaCADDataBase database, ref string fileName)
    {
        using (SchemaDialog dialog = new SchemaDialog(directory, database))
        {
            return dialog.ShowDialog() == DialogResult.Yes && dialog.GetConfig(ref fileName);
        }
    }

    public static bool ShowNumbering(NumberingDialog dialog)
    {
        return dialog.ShowDialog() == DialogResult.OK;
    }

    /// <summary>
    /// Shows SimpleLightDialog until OK closes it.
    /// </summary>
    public static void ShowSimpleLight(SimpleLightDialog dialog)
    {
        while (dialog.ShowDialog() != DialogResult.OK)
        {
        }
    }

    /// <summary>
    /// The legend's blocks and texts kept from the last OK; null until then.
    /// </summary>
    private static Dictionary<string, string> legendOption;

    /// <summary>
    /// Shows the drawing's blocks, each ticked with its text as kept (all ticked with their names
    /// at first). OK keeps the choice; the result is how many blocks the kept choice puts in the
    /// legend.
    /// </summary>
    public static int GetLegendOption()
    {
        using (LegendDialog dialog = new LegendDialog())
        {
            foreach (string block in Module1.blockNames())
            {
                string text;
                bool inLegend = GetLegendText(block, out text);
                dialog.Add(block, inLegend, text);
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                legendOption = dialog.GetOption();
            }
        }
        return legendOption == null ? 0 : legendOption.Values.Count(text => text != null);
    }

    /// <summary>
    /// Whether the kept options put the block into the legend (every block when none were kept),
    /// and its text there: the kept one, or the block's name.
    /// </summary>
    public static bool GetLegendText(string block, out string text)
    {
        if (legendOption == null || !legendOption.TryGetValue(block, out text) || text == null)
        {
            text = block;
            return legendOption == null;
        }
        return true;
    }
}
