/*
 * Declares the parts of the MSHTML document model that the program reads. On an IHTMLDocument2,
 * all yields an element collection that tags can narrow by tag name. Its parentWindow leads to
 * IHTMLWindow2, whose execScript runs code inside the page and whose document points back to a
 * document object. Each interface is marked for type equivalence by GUID.
 */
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
        /// The custom marshaler wraps the COM enumerator in a .NET IEnumerator, so foreach over the
        /// collection works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Takes the tag name as a VARIANT and returns a late-bound collection of only the elements
        /// with that tag.
        /// </summary>
        [DispId(0x5de)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic tags([In, MarshalAs(UnmanagedType.Struct)] object tagName);
    }
    [ComImport, TypeIdentifier, Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        IHTMLElementCollection all { [DispId(0x3eb)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        IHTMLElement activeElement { [DispId(0x3ed)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        IHTMLWindow2 parentWindow { [DispId(0x40a)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, TypeIdentifier, Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    public interface IHTMLDocument
    {
    }

    [ComImport, TypeIdentifier, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLElement
    {
        /// <summary>
        /// Both properties are read-only here: innerHTML holds the element's markup, while
        /// innerText holds only its text.
        /// </summary>
        string innerHTML { [DispId(-2147417086)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        string innerText { [DispId(-2147417085)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    [ComImport, TypeIdentifier, Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
    public interface IHTMLWindow2
    {
        /// <summary>
        /// 0x47f is DispId 1151.
        /// </summary>
        IHTMLDocument2 document { [DispId(0x47f)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// 0x48d is DispId 1165; runs the code in the page's script language.
        /// </summary>
        [DispId(0x48d)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object execScript([In, MarshalAs(UnmanagedType.BStr)] string code, [In, MarshalAs(UnmanagedType.BStr)] string language);
    }
}
