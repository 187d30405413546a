// Stand-in: the CAD host's part in loading the module and running its commands, over the stand-in
// host library (stubs/sdshost.c). The example host program and the tests both go through it.
using System;
using System.Runtime.InteropServices;
using System.Text;

internal unsafe class CadHost
{
    [DllImport("libsdshost.so")] public static extern int sdshost_open(string path);
    [DllImport("libsdshost.so")] public static extern int sdshost_open_text(string text);
    [DllImport("libsdshost.so")] public static extern int sdshost_save(string path);
    [DllImport("libsdshost.so")] public static extern void sdshost_input(string text);
    [DllImport("libsdshost.so")] public static extern int sdshost_readline(StringBuilder buffer, int size);

    private MyDrxModule* module;

    public string Version { get; private set; }

    /// <summary>Creates the module object, reads its API version and runs its init.</summary>
    public void Load()
    {
        int instance = 1;
        module = (MyDrxModule*)Module1.odrxCreateModuleObject((HINSTANCE__**)&instance);
        int major, minor, majorBuild, minorBuild;
        Module1.odrxGetAPIVersion(&major, &minor, &majorBuild, &minorBuild);
        Version = major + "." + minor + "." + majorBuild + "." + minorBuild;
        Module1.initApp(module);
    }

    /// <summary>The names of the registered commands, in the order they were registered.</summary>
    public string[] Commands()
    {
        OdEdCommandStack* stack = Module1.commandStack();
        var names = new string[Module1.getCount(stack)];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = new string((char*)(uint)*(int*)((nint)Module1.getData(stack) + i * 16));
        }
        return names;
    }

    /// <summary>Runs the registered command of that name; false when there is none.</summary>
    public bool Run(string name)
    {
        int index = Array.FindIndex(Commands(), command => string.Equals(command, name, StringComparison.OrdinalIgnoreCase));
        if (index < 0)
        {
            return false;
        }
        var function = (delegate*<OdEdCommandContext*, void>)*(nint*)((nint)Module1.getData(Module1.commandStack()) + index * 16 + 8);
        function(null);
        return true;
    }

    /// <summary>Runs the module's unload, then releases it.</summary>
    public void Unload()
    {
        Module1.unloadApp(module);
        Module1.releaseModule((OdRxModule*)module);
    }

    /// <summary>A line of the user's input; null at its end.</summary>
    public static string ReadLine()
    {
        var line = new StringBuilder(1024);
        return sdshost_readline(line, line.Capacity) < 0 ? null : line.ToString();
    }
}
