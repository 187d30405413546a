/*
 * Cad loads the module once into a host and lets each test open a drawing, queue typed input and
 * read the saved drawing back. ModuleTests checks command registration and unload, the four-byte
 * string slots the module keeps, and how entity values are read by group code.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

/// <summary>The module loaded once into the stand-in host, and the drawing it works on.</summary>
static class Cad
{
    public static readonly CadHost Host = LoadHost();

    static CadHost LoadHost()
    {
        var host = new CadHost();
        host.Load();
        return host;
    }

    public static void Open(string drawing, string input = "")
    {
        CadHost.sdshost_open_text(drawing);
        CadHost.sdshost_input(input);
    }

    public static string Saved()
    {
        // Saving goes through a temporary file, and carriage returns are stripped so expectations
        // can use bare newlines.
        string path = Path.GetTempFileName();
        CadHost.sdshost_save(path);
        string text = File.ReadAllText(path).Replace("\r", "");
        File.Delete(path);
        return text;
    }
}

public unsafe class ModuleTests
{
    [Fact]
    public void ModuleLoadsRegistersItsCommandsAndUnloads()
    {
        Assert.Equal("2.6.1.0", Cad.Host.Version);
        Assert.Equal(new[] { "CLEANER", "LEGENDOPTIONS", "LEGEND", "SCHEMA", "NUMBERING", "SIMPLELIGHT" }, Cad.Host.Commands());
        Assert.False(Cad.Host.Run("NOSUCHCOMMAND"));
        var unload = (EventHandler)typeof(AppDomain).GetField("DomainUnload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
        // The private DomainUnload delegate of the current domain is read by reflection to see
        // that the module's handler is attached.
        Assert.Contains(unload.GetInvocationList(), handler => handler.Method.Name == nameof(Module1.OnDomainUnload));
        Assert.NotEqual(0, Module1.domainInitialized);

        Cad.Host.Unload();
        Assert.Empty(Cad.Host.Commands());
        // The module object is reset before loading again, and the reload must register all six
        // commands anew.
        Module1.moduleObject = null;
        Cad.Host.Load();
        Assert.Equal(6, Cad.Host.Commands().Length);
    }

    [Fact]
    public void StringSlotsHoldOneCopyInFourBytes()
    {
        // Eight bytes hold two four-byte slots; 77 in the second lets the test see that writing a
        // string into the first does not spill over.
        int* slots = (int*)Module1.@new(8);
        slots[1] = 77;
        fixed (char* first = "pierwszy", second = "drugi")
        {
            Module1.acutNewString(first, (char**)slots);
            // A slot holds the string's address as a 32-bit value, read back through an unsigned
            // cast.
            Assert.Equal("pierwszy", new string((char*)(uint)slots[0]));
            Module1.acutUpdString(second, (char**)slots);
            Assert.Equal("drugi", new string((char*)(uint)slots[0]));
            Assert.Equal(77, slots[1]);

            var value = (CString_ads_u_val*)slots;
            Module1.setString(value, first, false);
            Assert.Equal("pierwszy", new string(Module1.getString(value)));
            Module1.freeString(value);
            Assert.Equal(0, slots[0]);
            // A second free of the already zeroed slot must not throw.
            Module1.freeString(value);
            slots[0] = 12345;
            // initString zeroes the slot whatever it held before.
            Assert.Equal(0, *(int*)Module1.initString(value));
        }
        Module1.delete(slots);
    }

    const string Attributes = "0\nINSERT\n2\nOPRAWA\n0\nATTRIB\n2\nSTRUMIEN\n1\n3350\n40\n2.5\n0\nSEQEND\n";

    [Fact]
    public void AttributeValuesAreFoundInAnEntityOrReportedMissing()
    {
        Cad.Open(Attributes);
        ads_name insert, attrib, seqend;
        Module1.sds_entnext(null, (int*)&insert);
        Module1.sds_entnext((int*)&insert, (int*)&attrib);
        Module1.sds_entnext((int*)&attrib, (int*)&seqend);
        int slot = 0;
        var value = (CString_ads_u_val*)&slot;
        // isSeqend starts true so the first call must be seen to clear it.
        bool isSeqend = true;

        Assert.True(Module1.getEntityValue(&attrib, 2, value, &isSeqend));
        Assert.Equal("STRUMIEN", new string(Module1.getString(value)));
        Assert.False(isSeqend);
        Assert.True(Module1.getEntityString(&attrib, 1, value, &isSeqend));
        Assert.Equal("3350", new string(Module1.getString(value)));
        CSimple_ads_u_val height;
        Assert.True(Module1.getEntityValue(&attrib, 40, &height, &isSeqend));
        Assert.Equal(2.5, *(double*)&height);

        // On the SEQEND, group code 2 is not found, so the call returns false, sets isSeqend and
        // leaves the earlier string value in place.
        Assert.False(Module1.getEntityValue(&seqend, 2, value, &isSeqend));
        Assert.True(isSeqend);
        Assert.Equal("3350", new string(Module1.getString(value)));
        Module1.freeString(value);
    }
}
