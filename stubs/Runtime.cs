// Stand-in: the C++/CLI runtime's start-up and exit members that Module1 calls and does not hold
// (the compiler's mstartup code). They do the real steps on the lists and flags Module1 keeps.
using System;
using System.Runtime.InteropServices;
using b;

namespace b
{
    /// <summary>Holds the GC-handle slot through which the start-up steps report their message.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LanguageSupport
    {
        public int slot;
    }

    public static class Progress
    {
        public enum State { NotStarted, Started, Finished }
    }

    public class ThisModule { }
}

[StructLayout(LayoutKind.Sequential)]
public struct f { public int handle; }

[StructLayout(LayoutKind.Sequential)]
public struct j { public int handle; }

internal enum __enative_startup_state { uninitialized, initializing, initialized }

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    // Per-process data initialised, native data initialised, native data initialised from the
    // constructor; ef counts the domains that run this module.
    internal static bool ec;
    internal static bool ee;
    internal static bool ei;
    internal static int ef;
    internal unsafe static void* ep;
    internal unsafe static void* eq;
    internal static uint eo;
    internal unsafe static OdRxModule* ij;
    private static bool exitLockReady;

    /// <summary>The module has per-process data (its module object).</summary>
    internal static bool sm() => true;

    /// <summary>The module has no native initialisers.</summary>
    internal static bool sn() => false;

    internal static void sp()
    {
        if (so())
        {
            ec = true;
        }
    }

    internal unsafe static void td(LanguageSupport* languageSupport)
    {
        sy(languageSupport);
        sq();
        sr();
        ss();
        st();
        su();
        sv();
        sw();
        _initatexit_m();
        _initatexit_app_domain();
        tt();
        tc(languageSupport);
        dr = 1;
    }

    internal unsafe static void tg()
    {
        tf(null);
    }

    internal static void tr()
    {
        exitLockReady = true;
    }

    internal static bool ts() => exitLockReady;

    internal static void tu()
    {
    }

    internal unsafe static void _atexit_m_appdomain(delegate*<void> function)
    {
        var begin = (IntPtr*)_decode_pointer(__onexitbegin_app_domain);
        var end = (IntPtr*)_decode_pointer(__onexitend_app_domain);
        long count = end - begin;
        begin = (IntPtr*)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)((count + 1) * sizeof(IntPtr)));
        begin[count] = (IntPtr)function;
        __onexitbegin_app_domain = _encode_pointer(begin);
        __onexitend_app_domain = _encode_pointer(begin + count + 1);
        if (count + 1 > __exit_list_size_app_domain) __exit_list_size_app_domain = (uint)(count + 1);
    }

    internal unsafe static void _app_exit_callback()
    {
        void* begin = __onexitbegin_app_domain, end = __onexitend_app_domain;
        __onexitbegin_app_domain = null;
        __onexitend_app_domain = null;
        RunExitList(begin, end);
    }

    internal unsafe static void _exit_callback()
    {
        void* begin = ep, end = eq;
        ep = null;
        eq = null;
        RunExitList(begin, end);
    }

    /// <summary>Runs an encoded exit list from its last entry to its first, then frees it.</summary>
    private unsafe static void RunExitList(void* encodedBegin, void* encodedEnd)
    {
        if (encodedBegin == null) return;
        var begin = (IntPtr*)_decode_pointer(encodedBegin);
        var end = (IntPtr*)_decode_pointer(encodedEnd);
        while (end > begin)
        {
            ((delegate*<void>)*--end)();
        }
        Marshal.FreeHGlobal((IntPtr)begin);
    }
}
