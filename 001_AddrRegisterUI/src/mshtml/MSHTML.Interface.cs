namespace mshtml
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), DefaultMember("item")]
    public interface IHTMLElementCollection : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler turns the COM enumerator
        /// into an IEnumerator so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// 0x5de is DispId 1502; the result is another element collection returned as IDispatch.
        /// </summary>
        [DispId(0x5de)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object tags([In, MarshalAs(UnmanagedType.Struct)] object tagName);
    }
    [ComImport, TypeIdentifier, Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// 0x3eb is DispId 1003, returning every element in the document.
        /// </summary>
        IHTMLElementCollection all { [DispId(0x3eb)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        IHTMLElement activeElement { [DispId(0x3ed)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        IHTMLWindow2 parentWindow { [DispId(0x40a)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
