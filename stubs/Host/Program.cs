// Stand-in: the example host program. It loads a drawing, loads the module into it and runs the
// commands typed on its standard input; SAVE writes the drawing back, QUIT ends.
using System;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length != 1 || CadHost.sdshost_open(args[0]) != Module1.RTNORM)
        {
            Console.Error.WriteLine("usage: ObroTiaCAD.Host.exe drawing.dxf");
            return 1;
        }
        var host = new CadHost();
        host.Load();
        Console.WriteLine("odrxGetAPIVersion: " + host.Version);
        Console.WriteLine("Commands: " + string.Join(", ", host.Commands()) + ", SAVE, QUIT");
        while (true)
        {
            Console.Write("Command: ");
            string line = CadHost.ReadLine();
            if (line == null || line.Trim().Equals("QUIT", StringComparison.OrdinalIgnoreCase))
            {
                break;
            }
            line = line.Trim();
            if (line.Equals("SAVE", StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine(CadHost.sdshost_save(args[0]) == Module1.RTNORM ? "Saved " + args[0] : "Cannot write " + args[0]);
            }
            else if (line.Length > 0 && !host.Run(line))
            {
                Console.WriteLine("Unknown command: " + line);
            }
        }
        host.Unload();
        return 0;
    }
}
