/*
 * Declares the parts of the Internet Explorer automation interfaces needed to start a browser,
 * walk the open shell windows and read a page. InternetExplorer and each enumerated window expose
 * IWebBrowserApp, whose Navigate, Busy and ReadyState let a caller load a page and wait for it.
 * Its late-bound Document leads into the mshtml interfaces. TypeIdentifier lets each local
 * declaration stand for the system type with the same GUID.
 */
namespace SHDocVw
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("EAB22AC1-30C1-11CF-A7EB-0000C05BAE0B"), TypeIdentifier]
    public interface IWebBrowser
    {
        /// <summary>
        /// Every argument after URL is an optional VARIANT passed by reference, and C# lets a COM
        /// call omit such ref arguments.
        /// </summary>
        [DispId(104)]
        void Navigate([In, MarshalAs(UnmanagedType.BStr)] string URL, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Flags, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PostData, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Headers);
    }

    [ComImport, TypeIdentifier, DefaultMember("Name"), Guid("0002DF05-0000-0000-C000-000000000046")]
    public interface IWebBrowserApp : IWebBrowser
    {
        [DispId(104)]
        new void Navigate([In, MarshalAs(UnmanagedType.BStr)] string URL, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Flags, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object PostData, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Headers);
        [DispId(106)]
        void Stop();

        /// <summary>
        /// Returned as IDispatch and typed dynamic, so its members are resolved at run time.
        /// </summary>
        dynamic Document { [DispId(203)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        string LocationName { [DispId(210)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string LocationURL { [DispId(211)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(212)]
        bool Busy { get; }

        [DispId(300)]
        void Quit();

        [DispId(0x192)]
        bool Visible { get; [param: In] set; }
    }

    /// <summary>
    /// The browser application (IWebBrowser2); new creates the coclass.
    /// </summary>
    [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), TypeIdentifier, CoClass(typeof(InternetExplorerClass))]
    public interface InternetExplorer : IWebBrowserApp
    {
        tagREADYSTATE ReadyState { [DispId(-525)] get; }
    }

    /// <summary>
    /// The open browser windows; enumerated as IWebBrowserApp.
    /// </summary>
    [ComImport, Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85"), TypeIdentifier, CoClass(typeof(ShellWindowsClass))]
    public interface ShellWindows : System.Collections.IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 is the standard new-enum id, which lets foreach walk the open windows.
        /// </summary>
        [DispId(-4)]
        new System.Collections.IEnumerator GetEnumerator();
    }

    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.tagREADYSTATE")]
    public enum tagREADYSTATE
    {
        /// <summary>
        /// The values rise as loading proceeds, so a caller can compare ReadyState against
        /// READYSTATE_COMPLETE.
        /// </summary>
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING = 1,
        READYSTATE_LOADED = 2,
        READYSTATE_INTERACTIVE = 3,
        READYSTATE_COMPLETE = 4
    }
}
