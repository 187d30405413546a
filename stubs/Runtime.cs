// Stand-in: the C++/CLI runtime's start-up and exit members that Module1 calls and does not hold
// (the compiler's mstartup code). They do the real steps on the lists and flags Module1 keeps.
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

namespace CrtImplementationDetails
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
public struct GCRootString { public int handle; }

[StructLayout(LayoutKind.Sequential)]
public struct GCRootObject { public int handle; }

internal enum __enative_startup_state { uninitialized, initializing, initialized }

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    // Per-process data initialised, native data initialised, native data initialised from the
    // constructor; domainCount counts the domains that run this module.
    internal static bool initializedPerProcess;
    internal static bool initializedNative;
    internal static bool initializedNativeFromConstructor;
    internal static int domainCount;
    internal unsafe static void* __onexitbegin_m;
    internal unsafe static void* __onexitend_m;
    internal static uint __exit_list_size;
    internal unsafe static OdRxModule* moduleObject;
    private static bool exitLockReady;

    /// <summary>The module has per-process data (its module object).</summary>
    internal static bool HasPerProcess() => true;

    /// <summary>The module has no native initialisers.</summary>
    internal static bool HasNative() => false;

    internal static void InitializePerProcess()
    {
        if (NeedsInitialization())
        {
            initializedPerProcess = true;
        }
    }

    internal unsafe static void RunInitializers(LanguageSupport* languageSupport)
    {
        InitializeDefaultAppDomain(languageSupport);
        ResetDomainInitialized();
        ResetDomainUninitialized();
        ss();
        st();
        su();
        sv();
        sw();
        _initatexit_m();
        _initatexit_app_domain();
        RegisterExitFunction();
        InitializeUninitializer(languageSupport);
        domainInitialized = 1;
    }

    internal unsafe static void UninitializeProcess()
    {
        UninitializeDefaultDomain(null);
    }

    internal static void InitializeExitLock()
    {
        exitLockReady = true;
    }

    internal static bool IsExitLockReady() => exitLockReady;

    internal static void ExitFunction()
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
        void* begin = __onexitbegin_m, end = __onexitend_m;
        __onexitbegin_m = null;
        __onexitend_m = null;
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
