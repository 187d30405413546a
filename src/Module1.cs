/*
 * Hosts a CAD add-in in a mixed managed and native module. The first part keeps the C++/CLI
 * start-up and shut-down state for each application domain, declares entry points into the C
 * runtime, the host's rx and sds libraries and Windows, and adds small helpers that own native
 * wide-string slots. The second part registers six commands on the host's command stack and builds
 * them from sds entity, table, selection and command calls. Entity data arrives as resbuf chains
 * from sds_entget or sds_tblnext, is changed in place, written back with sds_entmod and released
 * with sds_relrb. Strings given to the host are copied by acutNewString or acutUpdString into
 * arrays from newArray and later released with delete, and these native slots hold pointers as
 * 32-bit values.
 */
using std;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first OnDomainUnload that wins its exchange, so later unload events do
    /// nothing; ResetDomainUninitialized puts it back to 0. FixedAddressValueType keeps this static
    /// field at one address that the collector does not move.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUninitialized;

    [FixedAddressValueType]
    internal static Progress.State dj;

    [FixedAddressValueType]
    internal static bool dl;

    [FixedAddressValueType]
    internal static Progress.State dp;

    /// <summary>
    /// OnDomainUnload does nothing while this is zero, so unload work runs only for a domain marked
    /// as initialized; ResetDomainInitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainInitialized;

    [FixedAddressValueType]
    internal static Progress.State dv;

    [FixedAddressValueType]
    internal static Progress.State ea;

    /// <summary>
    /// Capacity, in pointer slots, of the exit list for this domain; _initatexit_app_domain sets it
    /// to 32 when it creates the list.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static GCRootObject em;

    /// <summary>
    /// Start of the exit list for this domain, stored in the encoded form that _encode_pointer
    /// returns; when it equals __onexitend_app_domain the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the exit list for this domain; _initatexit_app_domain starts it
    /// equal to the beginning.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitend_app_domain;

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// The C runtime's _amsg_exit reports a runtime error by its number and ends the process; it
    /// does not return.
    /// </summary>
    [DllImport("MSVCR80.DLL", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// The Windows Sleep call suspends the calling thread for the given number of milliseconds.
    /// </summary>
    [DllImport("Kernel32.DLL", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void wj(string p0, Exception p1);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void wj(string p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void wk();

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void wl(Exception p0, Exception p1);

    /// <summary>
    /// The same handler goes on both DomainUnload and ProcessExit, so it can be called twice for
    /// one domain; OnDomainUnload lets only its first call do any work.
    /// </summary>
    public static void RegisterModuleUninitializer(EventHandler p0)
    {
        AppDomain.CurrentDomain.DomainUnload += p0;
        AppDomain.CurrentDomain.ProcessExit += p0;
    }

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    /// <summary>
    /// The C runtime's _encode_pointer returns an encoded form of a pointer that only
    /// _decode_pointer turns back into the real address; both exit-list starts are kept in that
    /// encoded form.
    /// </summary>
    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _encode_pointer(void* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _decode_pointer(void* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _encoded_null();

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void wo(void* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void delete(void* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void free(void* p0);

    /// <summary>
    /// The C runtime's wcstombs converts a wide string into multibyte characters, writing at most
    /// p2 bytes into p0.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint = "wcstombs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint wcstombs(sbyte* p0, char* p1, uint p2);

    [DllImport("msvcr80.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* malloc(uint p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_sendmessage(char* p0);

    /// <summary>
    /// Bound to the runtime's array operator new; acutNewString and acutUpdString allocate their
    /// copies with it, and the code here releases those copies through delete.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint = "new[]", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* newArray(uint p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("msvcr80.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool wq(OdRxObject* p0, OdRxObject* p1);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdRx.Ordering wr(OdRxObject* p0, OdRxObject* p1);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ws(OdRxObject* p0, OdRxObject* p1);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdRxObjectPtr* wt(OdRxObject* p0, OdRxObjectPtr* p1);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int wu(OdRxObject* p0);

    [DllImport("msvcr80.dll", EntryPoint = "_purecall", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdRxClass* wv(OdRxModule* p0);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdRxObject* ww(OdRxObject* p0, OdRxClass* p1);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdRxObject* wx(OdRxModule* p0, OdRxClass* p1);

    [DllImport("Kernel32.DLL", EntryPoint = "GetModuleFileNameW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new(uint p0);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void wy(OdRxObject* p0);

    [DllImport("rx.dll", EntryPoint = "din", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void wz(OdString* p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern char* sds_getappname();

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xa(OdString* p0);

    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdString* xb(OdString* p0, char* p1);

    /// <summary>
    /// odedRegCmds fills the smart pointer at p0 and returns it; commandStack reads the
    /// command-stack address out of that pointer.
    /// </summary>
    [DllImport("rx.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern OdEdCommandStackPtr* odedRegCmds(OdEdCommandStackPtr* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int xc(ios_base* p0, int p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int xc(ios_base* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int xd(ios_base* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool xe();

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool xf(ios_base* p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entupd(int* p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entlast(int* p0);

    /// <summary>
    /// In the ADS-style API, sds_entnext with a null first name gives the drawing's first entity
    /// and otherwise the entity after that name; blockInserts and blockAttributes walk the drawing
    /// this way.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entnext(int* p0, int* p1);

    [DllImport("msvcr80.dll", EntryPoint = "wcsicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int wcsicmp(char* p0, char* p1);

    /// <summary>
    /// Releases a whole resbuf chain; each chain from sds_entget or sds_tblnext here is passed to
    /// it once the work on it is done.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_relrb(sds_resbuf* p0);

    /// <summary>
    /// Returns the entity's data as a linked resbuf chain that the caller owns and must hand back
    /// to sds_relrb.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sds_resbuf* sds_entget(int* p0);

    [DllImport("msvcr80.dll", EntryPoint = "wcsstr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern char* crtWcsstr(char* p0, char* p1);

    /// <summary>
    /// Writes a changed entity or table chain back to the drawing; the resbufs are changed in place
    /// first and this call makes those changes take effect.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entmod(sds_resbuf* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern locale* xg(wios* p0, locale* p1, locale* p2);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wostream* xh(wostream* p0, short p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wstringbuf* xi(wstringbuf* p0, int p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xj(wstringbuf* p0, char* p1, int p2, int p3);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xk(wstringbuf* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U2)]
    public unsafe static extern char xl(wios* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int xm(wstreambuf* p0, char* p1, int p2);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort xn(wstreambuf* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool xo(ushort* p0, ushort* p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint xp(char* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xq(wios* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xr(wstreambuf* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xt(wostream* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wostream* xu(wostream* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xv(wstreambuf* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wostream* xw(wios* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wstreambuf* xx(wios* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int xy(ios_base* p0, int p1, int p2);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_alert(char* p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_ssfree(int* p0);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_ssname(int* p0, int p1, int* p2);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_sslength(int* p0, int* p1);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_getvar(char* p0, sds_resbuf* p1);

    /// <summary>
    /// cleanDrawing calls this with the mode "X", which selects every entity in the drawing with no
    /// user prompt and no filter list.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_ssget(char* p0, void* p1, void* p2, sds_resbuf* p3, int* p4);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void xz(locale* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern locale* ya(locale* p0, sbyte* p1, int p2);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void yb(wstringbuf* p0);

    [DllImport("msvcr80.dll", EntryPoint = "_wcsicmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int _wcsicmp(char* p0, char* p1);

    /// <summary>
    /// Asks the user to pick one entity, returning its name in p1 and the picked point in p2;
    /// numberCircuits keeps asking while it returns RTNORM.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entsel(char* p0, int* p1, double* p2);

    /// <summary>
    /// With p1 equal to 1 this rewinds to the table's first record, and with 0 it steps to the next
    /// one; a null result ends the walk.
    /// </summary>
    [DllImport("sds.dll", EntryPoint = "sds_tblnext", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sds_resbuf* sds_tblnext(char* p0, int p1);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int _vswprintf_c_l(char* p0, uint p1, char* p2, localeinfo_struct* p3, sbyte* p4);

    /// <summary>
    /// Bound to the host's sds_command entry; runCommand passes it one resbuf chain holding a
    /// command name and its answers.
    /// </summary>
    [DllImport("sds.dll", EntryPoint = "sds_command", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_cmd(sds_resbuf* p0);

    /// <summary>
    /// Asks the user for a point with the given prompt, writing x, y and z into p2; a null p0 means
    /// no base point for rubber-banding.
    /// </summary>
    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_getpoint(double* p0, char* p1, double* p2);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_setvar(char* p0, sds_resbuf* p1);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern double sds_distance(double* p0, double* p1);

    [DllImport("sds.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int sds_entdel(int* p0);

    [DllImport("msvcr80.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int rand();

    [DllImport("msvcr80.dll", EntryPoint = "wcscat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int wcscat_s(char* p0, uint p1, char* p2);

    [DllImport("msvcr80.dll", EntryPoint = "wcscpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int wcscpy_s(char* p0, uint p1, char* p2);

    [DllImport("msvcr80.dll", EntryPoint = "_difftime64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern double _difftime64(long p0, long p1);

    [DllImport("msvcr80.dll", EntryPoint = "_time64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern long _time64(long* p0);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wostream* xh(wostream* p0, int p1);

    [DllImport("msvcp70.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern wostream* xh(wostream* p0, double p1);

    [DllImport("Shell32.DLL", EntryPoint = "ShellExecuteW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern HINSTANCE__* ShellExecuteW(HWND__* p0, char* p1, char* p2, char* p3, char* p4, int p5);

    /// <summary>
    /// Tells whether the code runs outside DllMain. A reason still equal to uint.MaxValue means
    /// DllMain never recorded one, and a set vcclrit reason also counts as outside; otherwise only
    /// reasons other than 1 and 0, the process attach and detach codes, count as outside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOutsideDllMain()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }

    /// <summary>
    /// Ignores its cookie and always returns 0.
    /// </summary>
    internal unsafe static int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // True when per-process start-up has not run yet, or when native start-up has not run and
        // the native start-up state is still uninitialized.
        return (HasPerProcess() && !initializedPerProcess) || (HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.uninitialized);
    }

    internal static void ResetDomainInitialized()
    {
        domainInitialized = 0;
    }

    internal static void ResetDomainUninitialized()
    {
        domainUninitialized = 0;
    }

    /// <summary>
    /// ss, st, su, sv and sw each return one field to its default value: dl to false, and dv, dp,
    /// ea and dj to a default Progress.State.
    /// </summary>
    internal static void ss()
    {
        dl = false;
    }

    internal static void st()
    {
        dv = default(Progress.State);
    }

    internal static void su()
    {
        dp = default(Progress.State);
    }

    internal static void sv()
    {
        ea = default(Progress.State);
    }

    internal static void sw()
    {
        dj = default(Progress.State);
    }

    internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
    {
        // The message is stored before InitializePerProcess runs, so if that step throws,
        // Initialize reports this text instead of the previous one.
        SetSlotTarget((GCRootString*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializePerProcess();
    }

    [DebuggerStepThrough]
    internal unsafe static void InitializeUninitializer(LanguageSupport* languageSupport)
    {
        // As above, the message goes into the slot first, so a failure while attaching
        // OnDomainUnload to the unload events is reported with it.
        SetSlotTarget((GCRootString*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(OnDomainUnload);
    }

    internal static void UninitializeAppDomain()
    {
        // Runs the exit callbacks registered for this application domain.
        _app_exit_callback();
    }

    internal unsafe static int UninitializeDefaultDomain(void* cookie)
    {
        // The process-wide exit callbacks run first, then the flags are cleared. _cexit runs and
        // the native start-up state goes back to uninitialized only when native start-up was done
        // from the constructor, so native code that started some other way is not shut down here.
        _exit_callback();
        initializedPerProcess = false;
        if (initializedNativeFromConstructor)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.uninitialized;
            initializedNativeFromConstructor = false;
        }
        initializedNative = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // This runs only once per module: the exchange on domainUninitialized lets only the first
        // caller in, and only when domainInitialized is non-zero. Domain-wide exit work
        // (UninitializeProcess) runs only when the decrement of domainCount reaches zero, meaning
        // this was the last domain.
        if (domainInitialized != 0 && Interlocked.Exchange(ref domainUninitialized, 1) == 0)
        {
            // Interlocked.Decrement returns the new count, so among domains unloading at the same
            // time only one sees zero and runs the process-wide shut-down.
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (lastDomain)
            {
                UninitializeProcess();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void Cleanup(LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            // Undoes the increment done in Initialize; when this domain was the last one, the
            // process-wide state is taken down too, after the domain's own exit work.
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            UninitializeAppDomain();
            if (lastDomain)
            {
                UninitializeProcess();
            }
        }
        catch (Exception ex)
        {
            // Any exception thrown while cleaning up does not propagate; it is passed to wl
            // together with the exception that made start-up fail, which is null for a non-CLS
            // exception.
            wl(innerException, ex);
        }
        catch
        {
            wl(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Initialize(LanguageSupport* languageSupport)
    {
        // The flag records whether domainCount was incremented, so that the failure paths undo it
        // through Cleanup only when it was.
        bool incremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetSlotTarget((GCRootString*)languageSupport, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in a finally block of an empty try, which the runtime does not
            // interrupt with a thread abort, so the count and the incremented flag cannot get out
            // of step.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref domainCount);
                incremented = true;
            }
            // If any initializer throws, the catch blocks below undo the count through Cleanup and
            // pass the slot's last message to wj, which names the step that failed.
            RunInitializers(languageSupport);
        }
        catch (Exception ex)
        {
            if (incremented)
            {
                Cleanup(languageSupport, ex);
            }
            wj(GetSlotTarget((GCRootString*)languageSupport), ex);
        }
        catch
        {
            if (incremented)
            {
                Cleanup(languageSupport, null);
            }
            wj(GetSlotTarget((GCRootString*)languageSupport), null);
        }
    }

    internal unsafe static LanguageSupport* NewLanguageSupport(LanguageSupport* languageSupport)
    {
        // The LanguageSupport memory serves as the handle slot; the slot must stay valid until
        // FreeLanguageSupport frees the handle.
        NewHandleSlot((GCRootString*)languageSupport);
        return languageSupport;
    }

    internal unsafe static void FreeLanguageSupport(LanguageSupport* languageSupport)
    {
        // Frees the GC handle held in the slot and zeroes the slot, so this must be called once
        // for each NewLanguageSupport.
        FreeHandleSlot((GCRootString*)languageSupport);
    }

    [DebuggerStepThrough]
    internal unsafe static GCRootString* NewHandleSlot(GCRootString* slot)
    {
        // Reserves a GC handle with no target and stores its integer value in the native slot.
        // SetSlotTarget, GetSlotTarget and FreeHandleSlot later rebuild the handle from that value,
        // so the slot must not change in between.
        GCHandle handle = GCHandle.Alloc(null);
        *(int*)slot = GCHandle.ToIntPtr(handle).ToInt32();
        return slot;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeHandleSlot(GCRootString* slot)
    {
        // Rebuilds the handle from the integer that NewHandleSlot stored; zeroing the slot
        // afterwards leaves no stale handle value behind.
        nint value = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)value;
        handle.Free();
        *(int*)slot = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static GCRootString* SetSlotTarget(GCRootString* slot, string t)
    {
        nint value = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)value;
        // The message is stored before the step it describes runs, so if that step throws,
        // Initialize can report it through GetSlotTarget.
        handle.Target = t;
        return slot;
    }

    internal unsafe static string GetSlotTarget(GCRootString* slot)
    {
        // Returns the message stored last by SetSlotTarget, or null when none was stored since the
        // handle was allocated.
        nint value = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)value;
        return (string)handle.Target;
    }

    internal unsafe static void RegisterExitFunction()
    {
        // Adds ExitFunction to this domain's exit list, so it runs when that list is processed at
        // domain exit.
        _atexit_m_appdomain(&ExitFunction);
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureExitLock()
    {
        // InitializeExitLock is attempted only when IsExitLockReady is not already true, and the
        // result is read again afterwards.
        if (!IsExitLockReady())
        {
            InitializeExitLock();
        }
        return IsExitLockReady();
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        // Returns 1 after creating the process-wide exit list, and 0 with the list untouched when
        // the exit lock cannot be made ready.
        int result = 0;
        if (EnsureExitLock())
        {
            // 128 bytes hold 32 four-byte pointer slots; the start is stored encoded, and setting
            // the end equal to the start marks the list as empty.
            IntPtr memory = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (EnsureExitLock())
        {
            // Same layout as _initatexit_m: 128 bytes hold 32 pointer slots, and the list starts
            // empty. Unlike _initatexit_m, this always returns 1, even when EnsureExitLock reports
            // false.
            IntPtr memory = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal unsafe static ValueType HandleFromSlot(GCRootObject* slot)
    {
        // A zero slot means no handle was allocated, so null comes back; otherwise the result is
        // the GCHandle rebuilt from the stored value, boxed as a ValueType.
        uint handleValue = (uint)(*(int*)slot);
        if (handleValue != 0)
        {
            nint value = new IntPtr(handleValue);
            return GCHandle.FromIntPtr(value);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle ThisModuleHandle()
    {
        // The handle of the module that holds ThisModule, which ResolveMethod uses to look up
        // metadata tokens.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        // The incoming value is not called; it is read as a metadata method token, resolved in
        // this module, and the method's native entry address is returned in its place.
        RuntimeMethodHandle runtimeMethodHandle = ThisModuleHandle().ResolveMethodHandle((int)methodToken);
        return (delegate*<void*>)runtimeMethodHandle.GetFunctionPointer().ToPointer();
    }

    internal unsafe static void unloadApp(MyDrxModule* module)
    {
        // The module argument is not used; unloading only takes the commands off the host's
        // command stack.
        unloadObroTiaCAD();
    }

    internal unsafe static void releaseModule(OdRxModule* module)
    {
        wy((OdRxObject*)module);
    }

    internal unsafe static OdRxModule* odrxCreateModuleObject(HINSTANCE__** hModule)
    {
        // The module object is made once and cached in moduleObject. On the first call the host
        // handle is copied into it and the caller's handle slot is zeroed; later calls return the
        // cached object and leave that slot alone.
        if (moduleObject == null)
        {
            moduleObject = (OdRxModule*)createModule(*(int*)hModule);
            *(int*)hModule = 0;
        }
        return moduleObject;
    }

    internal unsafe static void odrxGetAPIVersion(int* nMajorVersion, int* nMinorVersion, int* nMajorBuildVersion, int* nMinorBuildVersion)
    {
        *nMajorVersion = 2;
        *nMinorVersion = 6;
        *nMajorBuildVersion = 1;
        *nMinorBuildVersion = 0;
    }

    /// <summary>
    /// Offset 4 holds the instance's counter. incrementCount and decrementCount adjust it without any locking.
    /// </summary>
    internal unsafe static void incrementCount(OdEdCommandStack* instance)
    {
        *(int*)((nint)instance + 4) = *(int*)((nint)instance + 4) + 1;
    }

    internal unsafe static void decrementCount(OdEdCommandStack* instance)
    {
        *(int*)((nint)instance + 4) = *(int*)((nint)instance + 4) - 1;
    }

    internal unsafe static int getCount(OdEdCommandStack* instance)
    {
        // The number of entries used on the stack; registerCommand uses it as the index of the
        // next free entry.
        return *(int*)((nint)instance + 4);
    }

    internal unsafe static void* getData(OdEdCommandStack* instance)
    {
        // The address of the first entry, read from offset 8 as a 32-bit value.
        return (void*)*(int*)((nint)instance + 8);
    }

    internal unsafe static void deleteObject(void* p)
    {
        // Releases the memory through the runtime's delete, as the string helpers do for their
        // copies.
        delete(p);
    }

    internal unsafe static void cmdCleaner(OdEdCommandContext* pCmdCtx)
    {
        // The command context is not used; cmdCleaner, cmdLegendOptions and cmdLegend each forward
        // straight to their work.
        cleanDrawing();
    }

    internal unsafe static void cmdLegendOptions(OdEdCommandContext* pCmdCtx)
    {
        InterOp.GetLegendOption();
    }

    internal unsafe static void cmdLegend(OdEdCommandContext* pCmdCtx)
    {
        drawLegend();
    }

    internal unsafe static void acutUpdString(char* param1, char** param2)
    {
        // The old string in the slot is freed before the copy is made, so param1 must not point
        // into that same string.
        uint previous = (uint)(*(int*)param2);
        if (previous != 0)
        {
            delete((void*)previous);
        }
        char* end = param1;
        while (*end != '\0')
        {
            end++;
        }
        // The length in characters comes from the scan for the terminator. For "abc" the length is
        // 3, so count is 3 * 2 + 2 = 8 and the request is 8 << 1 = 16 bytes; an empty string asks
        // for 4 bytes.
        uint count = (uint)((end - param1) * 2 + 2);
        // A count above int.MaxValue would lose bits when shifted, so uint.MaxValue is requested
        // instead.
        uint size = (count <= int.MaxValue) ? (count << 1) : uint.MaxValue;
        char* copy = (char*)newArray(size);
        *(int*)param2 = (int)copy;
        char* source = param1;
        char current;
        // The do-while copies each character, the terminator included, so the copy is always
        // terminated, even for an empty string.
        do
        {
            current = *source;
            *copy = current;
            source++;
            copy++;
        }
        while (current != '\0');
    }

    internal unsafe static void acutNewString(char* param1, char** param2)
    {
        // Works like acutUpdString except that the slot is overwritten without freeing what it
        // held, so it is for slots that hold no string yet, such as new command-stack entries.
        char* end = param1;
        while (*end != '\0')
        {
            end++;
        }
        uint count = (uint)((end - param1) * 2 + 2);
        uint size = (count <= int.MaxValue) ? (count << 1) : uint.MaxValue;
        char* copy = (char*)newArray(size);
        *(int*)param2 = (int)copy;
        char* source = param1;
        char current;
        do
        {
            current = *source;
            *copy = current;
            source++;
            copy++;
        }
        while (current != '\0');
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityValue(ads_name* entname, int attrib, CString_ads_u_val* newValue, bool* seqend)
    {
        // Each call fetches the entity's chain afresh, searches it, and releases it before
        // returning, so the copy written to newValue is the only thing left afterwards.
        sds_resbuf* val0 = sds_entget((int*)entname);
        bool result = getEntityValue(val0, attrib, newValue, seqend);
        sds_relrb(val0);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityValue(ads_name* entname, int attrib, CSimple_ads_u_val* newValue, bool* seqend)
    {
        sds_resbuf* val0 = sds_entget((int*)entname);
        bool result = getEntityValue(val0, attrib, newValue, seqend);
        sds_relrb(val0);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityString(ads_name* entname, int attrib, CString_ads_u_val* newValue, bool* seqend)
    {
        sds_resbuf* val0 = sds_entget((int*)entname);
        bool result = getEntityString(val0, attrib, newValue, seqend);
        sds_relrb(val0);
        return result;
    }

    internal unsafe static void freeString(CString_ads_u_val* value)
    {
        // A zero slot holds no string; after the delete the slot is zeroed, so a second call does
        // nothing.
        uint item = (uint)(*(int*)value);
        if (item != 0)
        {
            delete((void*)item);
            *(int*)value = 0;
        }
    }

    /// <summary>
    /// The slot must start at zero so that a later setString or freeString does not delete a random pointer.
    /// </summary>
    internal unsafe static CString_ads_u_val* initString(CString_ads_u_val* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal unsafe static void setString(CString_ads_u_val* value, char* copyString, [MarshalAs(UnmanagedType.U1)] bool release)
    {
        // With a string given, acutUpdString frees the old value and stores a copy. When release
        // is true the caller's string is deleted too, so the caller must not use copyString
        // afterwards.
        if (copyString != null)
        {
            acutUpdString(copyString, (char**)value);
            if (release)
            {
                delete(copyString);
            }
            return;
        }
        // A null copyString just empties the slot, freeing what it held.
        uint item = (uint)(*(int*)value);
        if (item != 0)
        {
            delete((void*)item);
            *(int*)value = 0;
        }
        *(int*)value = 0;
    }

    internal unsafe static char* wcsstr(char* _Str, char* _SubStr)
    {
        return crtWcsstr(_Str, _SubStr);
    }

    internal unsafe static char* getString(CString_ads_u_val* value)
    {
        // Returns the slot's own buffer, with no copy; the pointer becomes invalid after the next
        // setString or freeString on the same slot.
        return (char*)*(int*)value;
    }

    internal unsafe static ios_base* vm(ios_base* _Iosbase)
    {
        // Returns its argument after passing it to xy with two fixed values, so the call can be
        // chained.
        xy(_Iosbase, 512, 3584);
        return _Iosbase;
    }

    internal static void showLegendOptions()
    {
        // Same effect as cmdLegendOptions, for callers that have no command context.
        InterOp.GetLegendOption();
    }

    internal unsafe static void freeBlockList(CLegendModule.BlockElem* listHead)
    {
        while (listHead != null)
        {
            // The next link at offset 56 is read before the node is deleted, because the node's
            // memory is no longer valid afterwards.
            CLegendModule.BlockElem* next = (CLegendModule.BlockElem*)*(int*)((nint)listHead + 56);
            // The name string at offset 0 and the legend text at offset 4 are owned by the node
            // and freed here; a zero slot is skipped.
            uint name = (uint)(*(int*)listHead);
            if (name != 0)
            {
                delete((void*)name);
                *(int*)listHead = 0;
            }
            int* textSlot = (int*)((nint)listHead + 4);
            if (*textSlot != 0)
            {
                delete((void*)(uint)*textSlot);
                *textSlot = 0;
            }
            // The node itself is freed last, after both of its strings.
            delete(listHead);
            listHead = next;
        }
    }

    internal unsafe static void setBlockName(CLegendModule.BlockElem* element, char* text)
    {
        // The name slot is at offset 0; any earlier name there is freed by acutUpdString.
        acutUpdString(text, (char**)element);
    }

    /// <summary>
    /// Initializes a list node: both string slots (offsets 0 and 4) and the next link (offset 56)
    /// are set to zero, the six doubles at offsets 8 through 48 are set to 0.0, and the byte flag
    /// at offset 60 is cleared. freeBlockList and setBlockName depend on zero meaning "not allocated".
    /// </summary>
    internal unsafe static CLegendModule.BlockElem* initBlockElem(CLegendModule.BlockElem* element)
    {
        *(sbyte*)((nint)element + 60) = 0;
        *(double*)((nint)element + 24) = 0.0;
        *(double*)((nint)element + 16) = 0.0;
        *(double*)((nint)element + 8) = 0.0;
        *(double*)((nint)element + 48) = 0.0;
        *(double*)((nint)element + 40) = 0.0;
        *(double*)((nint)element + 32) = 0.0;
        *(int*)element = 0;
        *(int*)((nint)element + 56) = 0;
        *(int*)((nint)element + 4) = 0;
        return element;
    }
}

internal partial class Module1
{
    /// <summary>
    /// The C++/CLI start-up: the slot for the steps' messages is made, the domain is initialised,
    /// and the slot is freed again.
    /// </summary>
    unsafe static Module1()
    {
        LanguageSupport languageSupport;
        // The LanguageSupport lives on the stack, so its slot exists only for the length of this
        // constructor.
        NewLanguageSupport(&languageSupport);
        Initialize(&languageSupport);
        FreeLanguageSupport(&languageSupport);
    }

    /// <summary>
    /// Creates the module object: its host handle is kept at offset 4.
    /// </summary>
    internal unsafe static MyDrxModule* createModule(int hModule)
    {
        // Only the handle at offset 4 is written; the first four bytes of the 8-byte object are
        // not set here.
        MyDrxModule* module = (MyDrxModule*)@new(8);
        *(int*)((nint)module + 4) = hModule;
        return module;
    }

    /// <summary>
    /// The module's init: registers its commands with the host's command stack.
    /// </summary>
    internal unsafe static void initApp(MyDrxModule* module)
    {
        // Entries are appended in this order, so CLEANER takes entry 0 and SIMPLELIGHT entry 5 on
        // a stack that starts empty.
        registerCommand("CLEANER", &cmdCleaner);
        registerCommand("LEGENDOPTIONS", &cmdLegendOptions);
        registerCommand("LEGEND", &cmdLegend);
        registerCommand("SCHEMA", &cmdSchema);
        registerCommand("NUMBERING", &cmdNumbering);
        registerCommand("SIMPLELIGHT", &cmdSimpleLight);
    }

    /// <summary>
    /// The host's command stack: a counter at offset 4 and 16-byte entries at offset 8, each the
    /// slot of the command's name followed by its function.
    /// </summary>
    internal unsafe static OdEdCommandStack* commandStack()
    {
        int stack;
        // The smart pointer filled by odedRegCmds holds the stack address in its first four bytes,
        // read here as a 32-bit value.
        return (OdEdCommandStack*)(uint)*(int*)odedRegCmds((OdEdCommandStackPtr*)&stack);
    }

    internal unsafe static void registerCommand(string name, delegate*<OdEdCommandContext*, void> function)
    {
        OdEdCommandStack* stack = commandStack();
        // Each entry is 16 bytes, so with 2 commands already registered the new entry is at data +
        // 32.
        nint entry = (nint)getData(stack) + getCount(stack) * 16;
        fixed (char* text = name)
        {
            // The pinned name is copied into a new array, so the entry does not depend on the
            // managed string staying pinned.
            acutNewString(text, (char**)entry);
        }
        *(nint*)(entry + 8) = (nint)function;
        // The count goes up only after both name and function are written, so getCount never
        // includes an entry that is half written.
        incrementCount(stack);
    }

    /// <summary>
    /// Takes the module's commands off the host's command stack.
    /// </summary>
    internal unsafe static void unloadObroTiaCAD()
    {
        OdEdCommandStack* stack = commandStack();
        // Decrementing first makes the count the index of the last entry: with 6 entries, the
        // first pass frees the name at data + 5 * 16 = 80. Only the name strings are freed, and
        // the loop empties the whole stack.
        while (getCount(stack) > 0)
        {
            decrementCount(stack);
            delete((void*)(uint)*(int*)((nint)getData(stack) + getCount(stack) * 16));
        }
    }

    /// <summary>
    /// ADS-style codes: RTNORM is the success result of sds calls, and RTREAL, RTPOINT and RTSTR
    /// are the resbuf types for a real, a point and a string.
    /// </summary>
    internal const int RTNORM = 5100;
    internal const short RTREAL = 5001;
    internal const short RTPOINT = 5002;
    internal const short RTSTR = 5005;

    /// <summary>
    /// CLEANER: prepares an architectural underlay with the options chosen in CleanerDialog, each
    /// in bit order: 1 deletes dimensions, 2 prefixes layer names with "arch_", 4 moves layer "0"
    /// to "zerowa", 8 sets colours ByLayer, 16 zeroes polyline widths, 32 sets LTSCALE to 1, 64
    /// sets every z to 0, 128 sets the styles' font to simplex.shx, 256 sets DWGCODEPAGE to
    /// ANSI_1250; from bit 9 up, the colour number 1..8 (0 changes no colour).
    /// </summary>
    internal unsafe static void cleanDrawing()
    {
        int option = InterOp.GetCleanerOption();
        // A value of -1 ends the command without changing the drawing.
        if (option == -1)
        {
            return;
        }
        // The colour sits above the nine option bits. For option 1034 = 1024 + 8 + 2, colour is
        // 1034 >> 9 = 2, and bits 8 and 2 set ByLayer colours and the layer prefix.
        int colour = option >> 9;
        ads_name selection;
        int length = 0;
        fixed (char* all = "X")
        {
            // The length stays 0 if nothing is selected, so the entity loop and the ssfree below
            // are both skipped.
            if (sds_ssget(all, null, null, null, (int*)&selection) == RTNORM)
            {
                sds_sslength((int*)&selection, &length);
            }
        }
        for (int i = 0; i < length; i++)
        {
            ads_name name;
            sds_ssname((int*)&selection, i, (int*)&name);
            sds_resbuf* chain = sds_entget((int*)&name);
            string type = groupString(chain, 0);
            // A deleted dimension is not changed or written back; its chain is still released
            // below.
            if ((option & 1) != 0 && type == "DIMENSION")
            {
                sds_entdel((int*)&name);
            }
            else
            {
                // hasColour records whether the entity had its own colour group 62, and last keeps
                // the final resbuf so that a colour group can be appended after it.
                bool hasColour = false;
                sds_resbuf* last = null;
                for (sds_resbuf* rb = chain; rb != null; rb = (sds_resbuf*)(uint)rb->rbnext)
                {
                    last = rb;
                    if (rb->restype == 8)
                    {
                        // Group 8 holds the layer name. The rename to "zerowa" runs before the
                        // prefix, so with bits 4 and 2 both set, layer "0" ends up as
                        // "arch_zerowa".
                        if ((option & 4) != 0 && new string((char*)(uint)rb->rstring) == "0")
                        {
                            setResbufString(rb, "zerowa");
                        }
                        prefixLayer(rb, option);
                    }
                    else if (rb->restype == 62)
                    {
                        hasColour = true;
                        // 256 is the ByLayer colour number; the chosen colour is applied after it,
                        // so when both are asked for, the colour number wins.
                        if ((option & 8) != 0) rb->rint = 256;
                        if (colour > 0) rb->rint = (short)colour;
                    }
                    else if ((option & 16) != 0 && (rb->restype == 40 || rb->restype == 41 || rb->restype == 43) && (type == "LWPOLYLINE" || type == "POLYLINE"))
                    {
                        // Groups 40, 41 and 43 hold start, end and constant widths, which are
                        // cleared only on polylines.
                        rb->rreal = 0.0;
                    }
                    else if ((option & 64) != 0 && rb->restype >= 10 && rb->restype <= 18)
                    {
                        // Groups 10 to 18 hold points; setting the third coordinate puts each on z
                        // = 0.
                        rb->rpoint[2] = 0.0;
                    }
                    else if ((option & 64) != 0 && rb->restype == 38)
                    {
                        // Group 38 holds the elevation of entities that keep it as one number.
                        rb->rreal = 0.0;
                    }
                }
                if (!hasColour && colour > 0)
                {
                    // An entity with no group 62 gets a new 32-byte resbuf appended at the end of
                    // the chain, which sds_entmod then writes along with the rest.
                    sds_resbuf* rb = (sds_resbuf*)@new(32);
                    rb->restype = 62;
                    rb->rint = (short)colour;
                    last->rbnext = (int)rb;
                }
                // The changes made in place take effect only here; sds_relrb then releases the
                // chain, including any appended resbuf.
                sds_entmod(chain);
            }
            sds_relrb(chain);
        }
        if (length > 0)
        {
            sds_ssfree((int*)&selection);
        }
        // Layer table records have their names in group 2 prefixed only under bit 2, and text
        // style records have their font file in group 3 set to simplex.shx only under bit 128.
        updateTable("LAYER", 2, option, 2, null);
        updateTable("STYLE", 3, option, 128, "simplex.shx");
        sds_resbuf value = default(sds_resbuf);
        if ((option & 32) != 0)
        {
            // The same resbuf serves both variables; its type is set before each sds_setvar call.
            value.restype = RTREAL;
            value.rreal = 1.0;
            fixed (char* variable = "LTSCALE")
            {
                sds_setvar(variable, &value);
            }
        }
        if ((option & 256) != 0)
        {
            value.restype = RTSTR;
            setResbufString(&value, "ANSI_1250");
            fixed (char* variable = "DWGCODEPAGE")
            {
                sds_setvar(variable, &value);
            }
            // The copy of "ANSI_1250" made by setResbufString belongs to this local resbuf, so it
            // is freed here once the variable is set.
            freeString((CString_ads_u_val*)&value.rstring);
        }
    }

    /// <summary>
    /// The string of the first resbuf with group code code in the chain, or null.
    /// </summary>
    internal unsafe static string groupString(sds_resbuf* chain, int code)
    {
        // A null chain gives null, and so does a chain without that group code; only the first
        // match counts.
        for (sds_resbuf* rb = chain; rb != null; rb = (sds_resbuf*)(uint)rb->rbnext)
        {
            if (rb->restype == code)
            {
                return new string((char*)(uint)rb->rstring);
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces a resbuf's string with its own copy of text.
    /// </summary>
    internal unsafe static void setResbufString(sds_resbuf* rb, string text)
    {
        fixed (char* copy = text)
        {
            // acutUpdString frees the string that the resbuf held and stores a new copy, so the
            // resbuf owns that copy from then on.
            acutUpdString(copy, (char**)&rb->rstring);
        }
    }

    /// <summary>
    /// With option 2, a layer name gets the prefix "arch_" unless it has it already.
    /// </summary>
    internal unsafe static void prefixLayer(sds_resbuf* rb, int option)
    {
        string layer = new string((char*)(uint)rb->rstring);
        // For "walls" the result is "arch_walls"; "arch_walls" keeps its name, so running CLEANER
        // twice does not add the prefix twice.
        if ((option & 2) != 0 && !layer.StartsWith("arch_"))
        {
            setResbufString(rb, "arch_" + layer);
        }
    }

    /// <summary>
    /// Goes through a table's records: with the option bit set, the group code's string is
    /// prefixed (a layer name, text null) or replaced by text.
    /// </summary>
    internal unsafe static void updateTable(string table, int code, int option, int bit, string text)
    {
        // Returns without touching the table when the option bit is clear, so no record is read or
        // written.
        if ((option & bit) == 0)
        {
            return;
        }
        fixed (char* name = table)
        {
            // Passing 1 rewinds to the first record and 0 steps on, so the loop visits each record
            // of the table once.
            for (sds_resbuf* chain = sds_tblnext(name, 1); chain != null; chain = sds_tblnext(name, 0))
            {
                for (sds_resbuf* rb = chain; rb != null; rb = (sds_resbuf*)(uint)rb->rbnext)
                {
                    if (rb->restype == code)
                    {
                        // A null text means prefixLayer, which checks bit 2 again; any other text
                        // replaces the group's string outright.
                        if (text == null) prefixLayer(rb, option); else setResbufString(rb, text);
                    }
                }
                // Each record is written back and released before the next one is read.
                sds_entmod(chain);
                sds_relrb(chain);
            }
        }
    }

    /// <summary>
    /// LEGEND: the drawing's blocks as a list of legend nodes, and at the point the user gives,
    /// one row per block that the kept options put in the legend: the block and its text beside
    /// it, each row under the one before.
    /// </summary>
    internal unsafe static void drawLegend()
    {
        CLegendModule.BlockElem* head = null;
        CLegendModule.BlockElem* tail = null;
        // The list keeps the order of the BLOCK table records.
        foreach (string block in blockNames())
        {
            // Each 64-byte node is zeroed by initBlockElem, then gets the flag at offset 60 from
            // GetLegendText: 1 puts the block in the legend, 0 leaves it out.
            CLegendModule.BlockElem* node = initBlockElem((CLegendModule.BlockElem*)@new(64));
            string text;
            *(sbyte*)((nint)node + 60) = (sbyte)(InterOp.GetLegendText(block, out text) ? 1 : 0);
            fixed (char* name = block, legendText = text)
            {
                setBlockName(node, name);
                acutUpdString(legendText, (char**)((nint)node + 4));
            }
            // New nodes go on at the tail through the link at offset 56, so head stays the first
            // block.
            if (tail == null) head = node; else *(int*)((nint)tail + 56) = (int)node;
            tail = node;
        }
        double* point = stackalloc double[3];
        int answer;
        fixed (char* prompt = "Punkt wstawienia legendy: ")
        {
            // A null first argument means no base point; any result other than RTNORM leaves the
            // legend undrawn, but the list is still freed.
            answer = sds_getpoint(null, prompt, point);
        }
        if (answer == RTNORM)
        {
            // y starts at the picked point's y and drops by 10 for each drawn row.
            double y = point[1];
            for (CLegendModule.BlockElem* node = head; node != null; node = (CLegendModule.BlockElem*)*(int*)((nint)node + 56))
            {
                // Blocks left out do not use a row, so the next kept block takes the same y.
                if (*(sbyte*)((nint)node + 60) == 0)
                {
                    continue;
                }
                // The row's block point at offset 8 and its text point at offset 32.
                double* blockPoint = (double*)((nint)node + 8);
                double* textPoint = (double*)((nint)node + 32);
                blockPoint[0] = point[0];
                blockPoint[1] = y;
                // The text sits 20 units to the right of the block. With the point (100, 50), the
                // first row has its block at (100, 50) and text at (120, 50), and the second row
                // is at y 40.
                textPoint[0] = point[0] + 20.0;
                textPoint[1] = y;
                // INSERT gets the block name, the insertion point on z = 0, x and y scales of 1
                // and rotation 0.
                runCommand("INSERT", new string((char*)(uint)*(int*)node), new[] { blockPoint[0], blockPoint[1], 0.0 }, 1.0, 1.0, 0.0);
                // TEXT gets its start point, height 2.5, rotation 0 and the legend text from
                // offset 4.
                runCommand("TEXT", new[] { textPoint[0], textPoint[1], 0.0 }, 2.5, 0.0, new string((char*)(uint)*(int*)((nint)node + 4)));
                y -= 10.0;
            }
        }
        // The list is freed on both paths, after the drawing or after a cancelled point.
        freeBlockList(head);
    }

    internal unsafe static void cmdSchema(OdEdCommandContext* pCmdCtx)
    {
        insertSchemaSymbol();
    }

    /// <summary>
    /// SCHEMA: the schema library from the module's own directory; on Wstaw, the chosen symbol's
    /// drawing is inserted, as a block named after its file, at the point the user gives.
    /// </summary>
    internal unsafe static void insertSchemaSymbol()
    {
        // The library is loaded from the directory of this assembly, with a slash added so that
        // file names can be joined to it.
        string directory = System.IO.Path.GetDirectoryName(typeof(Module1).Assembly.Location) + "/";
        EvraRo.ObroTiaCADDataBase database = new EvraRo.ObroTiaCADDataBase();
        DataBaseHandling.Load(database, directory);
        string fileName = null;
        // No insertion happens when the dialog is cancelled or returns an empty file name.
        if (!InterOp.GetSchemaSymbol(directory, database, ref fileName) || string.IsNullOrEmpty(fileName))
        {
            return;
        }
        double* point = stackalloc double[3];
        fixed (char* prompt = "Punkt wstawienia symbolu: ")
        {
            if (sds_getpoint(null, prompt, point) != RTNORM)
            {
                return;
            }
        }
        // The "name=file" form makes INSERT define the block named after the file from that
        // drawing file. For "C:\lib\lamp.dwg" the argument is "lamp=C:\lib\lamp.dwg", placed with
        // scales 1 and rotation 0.
        runCommand("INSERT", System.IO.Path.GetFileNameWithoutExtension(fileName) + "=" + fileName, new[] { point[0], point[1], point[2] }, 1.0, 1.0, 0.0);
    }

    internal unsafe static void cmdNumbering(OdEdCommandContext* pCmdCtx)
    {
        numberCircuits();
    }

    /// <summary>
    /// NUMBERING: the drawing's switchboards (blocks with a ROZDZIELNIA attribute) and elements
    /// (blocks with an OBWOD attribute) fill NumberingDialog; on OK each element the user then
    /// picks gets the chosen switchboard and circuit in its ROZDZIELNIA and OBWOD attributes.
    /// </summary>
    internal unsafe static void numberCircuits()
    {
        // The using block disposes the dialog on every path, including the early return when the
        // user cancels.
        using (EvraRo.NumberingDialog dialog = new EvraRo.NumberingDialog())
        {
            foreach (var insert in blockInserts())
            {
                string value;
                // Fixing a null string gives a null pointer, which is how a missing attribute
                // reaches the tests below.
                fixed (char* board = insert.Value.TryGetValue("ROZDZIELNIA", out value) ? value : null,
                    circuit = insert.Value.TryGetValue("OBWOD", out value) ? value : null, blockName = insert.Key)
                {
                    // An insert with an OBWOD attribute counts as an element, with its circuit and
                    // block name, even if it also has ROZDZIELNIA; only inserts without OBWOD are
                    // offered as switchboards.
                    if (circuit != null) dialog.InsertItem(null, circuit, blockName);
                    else if (board != null) dialog.InsertItem(board, null, null);
                }
            }
            if (!InterOp.ShowNumbering(dialog))
            {
                return;
            }
            string main = null;
            string sub = null;
            // main is the switchboard and sub is the circuit chosen in the dialog; they are
            // written to every element picked below.
            dialog.GetResult(ref main, ref sub);
            ads_name name;
            double* point = stackalloc double[3];
            fixed (char* prompt = "Wskaż element obwodu: ")
            {
                // Picking goes on until sds_entsel returns anything other than RTNORM, for example
                // when the user ends the selection.
                while (sds_entsel(prompt, (int*)&name, point) == RTNORM)
                {
                    setAttribute(&name, "ROZDZIELNIA", main);
                    setAttribute(&name, "OBWOD", sub);
                }
            }
        }
    }

    internal unsafe static void cmdSimpleLight(OdEdCommandContext* pCmdCtx)
    {
        estimateLighting();
    }

    /// <summary>
    /// SIMPLELIGHT: the area of the polygon whose corners the user gives, the drawing's
    /// luminaires (blocks with a STRUMIEN attribute, the luminous flux) and n, k from USERR1 and
    /// USERR2 make the estimate that SimpleLightDialog shows.
    /// </summary>
    internal unsafe static void estimateLighting()
    {
        using (EvraRo.SimpleLightDialog dialog = new EvraRo.SimpleLightDialog())
        {
            var corners = new List<double[]>();
            double* point = stackalloc double[3];
            fixed (char* prompt = "Narożnik pomieszczenia: ")
            {
                // Corners are collected until sds_getpoint returns something other than RTNORM;
                // only x and y are kept.
                while (sds_getpoint(null, prompt, point) == RTNORM)
                {
                    corners.Add(new[] { point[0], point[1] });
                }
            }
            double area = 0.0;
            for (int i = 0; i < corners.Count; i++)
            {
                // The modulo joins the last corner back to the first, closing the polygon.
                double[] next = corners[(i + 1) % corners.Count];
                area += corners[i][0] * next[1] - next[0] * corners[i][1];
            }
            // The shoelace sum gives twice the signed area, so corners may be given in either
            // direction. Corners (0,0), (4,0), (4,3), (0,3) add up to 0 + 12 + 12 + 0 = 24, giving
            // an area of 12; fewer than three corners give 0.
            area = Math.Abs(area) / 2.0;
            foreach (var insert in blockInserts())
            {
                string value;
                double flux;
                // The flux is read with the invariant culture, so "1200.5" uses a dot; luminaires
                // whose value does not parse are skipped.
                if (insert.Value.TryGetValue("STRUMIEN", out value) &&
                    double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out flux))
                {
                    // Each luminaire is added with the same room area.
                    dialog.Add(insert.Key, flux, area);
                }
            }
            // USERR1 and USERR2 are read as reals, and either one gives 0 when it cannot be read
            // as one.
            dialog.SetUp(realVariable("USERR1"), realVariable("USERR2"));
            InterOp.ShowSimpleLight(dialog);
        }
    }

    /// <summary>
    /// A real system variable's value; 0 when it is not set.
    /// </summary>
    internal unsafe static double realVariable(string variable)
    {
        sds_resbuf value = default(sds_resbuf);
        fixed (char* name = variable)
        {
            // Any result other than RTNORM, or a value that is not of type RTREAL, gives 0.0.
            return sds_getvar(name, &value) == RTNORM && value.restype == RTREAL ? value.rreal : 0.0;
        }
    }

    /// <summary>
    /// The drawing's INSERT entities, each its block name with its attributes.
    /// </summary>
    internal unsafe static List<KeyValuePair<string, Dictionary<string, string>>> blockInserts()
    {
        var inserts = new List<KeyValuePair<string, Dictionary<string, string>>>();
        ads_name name;
        // The walk starts with a null name, which yields the first entity, then steps from each
        // name to the next until sds_entnext fails.
        for (int found = sds_entnext(null, (int*)&name); found == RTNORM; found = sds_entnext((int*)&name, (int*)&name))
        {
            sds_resbuf* chain = sds_entget((int*)&name);
            // Only INSERT entities are kept, each keyed by its block name from group 2; a list
            // keeps repeated block names apart.
            if (groupString(chain, 0) == "INSERT")
            {
                inserts.Add(new KeyValuePair<string, Dictionary<string, string>>(groupString(chain, 2), blockAttributes(&name)));
            }
            // The chain is released on every pass, whether or not the entity was an INSERT.
            sds_relrb(chain);
        }
        return inserts;
    }

    /// <summary>
    /// The attributes after an INSERT up to its SEQEND, each tag (2) with its value (1).
    /// </summary>
    internal unsafe static Dictionary<string, string> blockAttributes(ads_name* insert)
    {
        var attributes = new Dictionary<string, string>();
        // The walk advances a local copy, so the caller's name still names the INSERT afterwards.
        ads_name name = *insert;
        bool seqend = false;
        CString_ads_u_val tag;
        CString_ads_u_val value;
        // Both slots start at zero, so the first setString into them has nothing to free.
        initString(&tag);
        initString(&value);
        // The walk ends once an entity with type SEQEND is met, or when sds_entnext fails.
        while (!seqend && sds_entnext((int*)&name, (int*)&name) == RTNORM)
        {
            // The value is read only when a tag was found; an entity that has both groups 2 and 1
            // adds one entry.
            if (getEntityValue(&name, 2, &tag, &seqend) && getEntityString(&name, 1, &value, &seqend))
            {
                // A repeated tag keeps the value of its last occurrence.
                attributes[new string(getString(&tag))] = new string(getString(&value));
            }
        }
        // Each string copy is freed once, after the loop, since setString reuses the slots across
        // passes.
        freeString(&tag);
        freeString(&value);
        return attributes;
    }

    /// <summary>
    /// Sets the value (1) of the INSERT's attribute with that tag.
    /// </summary>
    internal unsafe static void setAttribute(ads_name* insert, string tag, string text)
    {
        ads_name name = *insert;
        // The loop visits the entities after the INSERT and stops at the first one that is not an
        // ATTRIB, so only this insert's attributes are checked.
        for (bool more = true; more && sds_entnext((int*)&name, (int*)&name) == RTNORM; )
        {
            sds_resbuf* chain = sds_entget((int*)&name);
            more = groupString(chain, 0) == "ATTRIB";
            // Tags are compared exactly, case included.
            if (more && groupString(chain, 2) == tag)
            {
                for (sds_resbuf* rb = chain; rb != null; rb = (sds_resbuf*)(uint)rb->rbnext)
                {
                    // Every group 1 in the matching attribute gets its own copy of the new text.
                    if (rb->restype == 1) setResbufString(rb, text);
                }
                // Only a changed attribute is written back; each chain is released either way.
                sds_entmod(chain);
            }
            sds_relrb(chain);
        }
    }

    /// <summary>
    /// The names of the drawing's blocks, from its BLOCK records.
    /// </summary>
    internal unsafe static List<string> blockNames()
    {
        var blocks = new List<string>();
        fixed (char* table = "BLOCK")
        {
            // The records are read from first to last, so the names keep the table's order.
            for (sds_resbuf* chain = sds_tblnext(table, 1); chain != null; chain = sds_tblnext(table, 0))
            {
                // Group 2 holds the block's name, which is null for a record that lacks it.
                blocks.Add(groupString(chain, 2));
                sds_relrb(chain);
            }
        }
        return blocks;
    }

    /// <summary>
    /// Runs a host command through sds_command: each string argument goes as RTSTR, a point
    /// (three doubles) as RTPOINT, a number as RTREAL.
    /// </summary>
    internal unsafe static int runCommand(params object[] args)
    {
        sds_resbuf* head = null;
        sds_resbuf* tail = null;
        foreach (object arg in args)
        {
            // Each resbuf is a new 32-byte block joined to the chain in argument order, since the
            // command reads its answers in that order.
            sds_resbuf* rb = (sds_resbuf*)@new(32);
            if (arg is string text)
            {
                rb->restype = RTSTR;
                setResbufString(rb, text);
            }
            else if (arg is double[] point)
            {
                rb->restype = RTPOINT;
                for (int axis = 0; axis < 3; axis++) rb->rpoint[axis] = point[axis];
            }
            else
            {
                rb->restype = RTREAL;
                // Any other argument is unboxed as a double, so numbers must be passed as double;
                // a boxed int would throw InvalidCastException here.
                rb->rreal = (double)arg;
            }
            if (tail == null) head = rb; else tail->rbnext = (int)rb;
            tail = rb;
        }
        // The whole chain goes to the host in one call; its result code is returned to the caller.
        int result = sds_cmd(head);
        // The chain, with the string copies made by setResbufString, is released after the command
        // has run.
        sds_relrb(head);
        return result;
    }

    /// <summary>
    /// Finds group code attrib in the chain and copies its string into newValue; *seqend tells
    /// whether the entity is a SEQEND.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityValue(sds_resbuf* chain, int attrib, CString_ads_u_val* newValue, bool* seqend)
    {
        // A match hands its string to setString with release false, so the chain keeps its own
        // string and newValue gets a separate copy.
        sds_resbuf* found = findGroup(chain, attrib, seqend);
        if (found != null)
        {
            setString(newValue, (char*)(uint)found->rstring, false);
        }
        return found != null;
    }

    /// <summary>
    /// As above, for a plain value: the resbuf's whole value is copied.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityValue(sds_resbuf* chain, int attrib, CSimple_ads_u_val* newValue, bool* seqend)
    {
        sds_resbuf* found = findGroup(chain, attrib, seqend);
        if (found != null)
        {
            *newValue = *(CSimple_ads_u_val*)&found->rreal;
        }
        return found != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool getEntityString(sds_resbuf* chain, int attrib, CString_ads_u_val* newValue, bool* seqend)
    {
        // The same lookup as the string form of getEntityValue.
        return getEntityValue(chain, attrib, newValue, seqend);
    }

    internal unsafe static sds_resbuf* findGroup(sds_resbuf* chain, int attrib, bool* seqend)
    {
        sds_resbuf* found = null;
        *seqend = false;
        // The scan does not stop at the first match, so the type in group 0 is checked wherever it
        // sits in the chain.
        for (sds_resbuf* rb = chain; rb != null; rb = (sds_resbuf*)(uint)rb->rbnext)
        {
            if (rb->restype == 0)
            {
                *seqend = new string((char*)(uint)rb->rstring) == "SEQEND";
            }
            // The found check keeps the first resbuf with the code; later ones with the same code
            // are ignored.
            if (rb->restype == attrib && found == null)
            {
                found = rb;
            }
        }
        return found;
    }
}
