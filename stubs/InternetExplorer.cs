// Stand-in for Internet Explorer (a Windows browser that does not exist here): managed coclasses
// behind the SHDocVw / mshtml interfaces that RUI_Controller drives. A page is a title, elements with
// attributes, and the page scripts that execScript can call; RemoteUI.cs holds the printer's pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    public class InternetExplorerClass : InternetExplorer
    {
        // The windows not yet quit, as ShellWindows lists them.
        internal static readonly List<InternetExplorerClass> Windows = new List<InternetExplorerClass>();

        internal readonly RemoteUI.Session Session = new RemoteUI.Session();
        readonly mshtml.HTMLWindow window;
        mshtml.HTMLDocument document;
        bool visible;
        bool quit;

        public InternetExplorerClass()
        {
            window = new mshtml.HTMLWindow(this);
            lock (Windows) Windows.Add(this);
        }

        // A closed browser answers every call with the error of a disconnected COM object.
        void Alive()
        {
            if (quit)
                throw new COMException("The object invoked has disconnected from its clients.", unchecked((int)0x80010108));
        }

        internal void Show(mshtml.HTMLDocument page)
        {
            page.parentWindow = window;
            document = page;
        }

        /// <summary>
        /// Flags, TargetFrameName, PostData and Headers are ignored here, and the page is in place
        /// before Navigate returns; Internet Explorer navigates asynchronously.
        /// </summary>
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            Alive();
            Show(RemoteUI.Open(this, new Uri(URL)));
        }

        public void Stop() { Alive(); }

        public dynamic Document { get { Alive(); return document; } }

        public string LocationName { get { Alive(); return document == null ? string.Empty : document.title; } }

        public string LocationURL { get { Alive(); return document == null ? string.Empty : document.url; } }

        /// <summary>
        /// Always false in this stub, whereas Internet Explorer reports true while a page is still
        /// loading.
        /// </summary>
        public bool Busy { get { Alive(); return false; } }

        public tagREADYSTATE ReadyState { get { Alive(); return document == null ? tagREADYSTATE.READYSTATE_UNINITIALIZED : tagREADYSTATE.READYSTATE_COMPLETE; } }

        public bool Visible { get { Alive(); return visible; } set { Alive(); visible = value; } }

        public void Quit()
        {
            if (quit) return;
            quit = true;
            lock (Windows) Windows.Remove(this);
        }
    }

    public class ShellWindowsClass : ShellWindows
    {
        public IEnumerator GetEnumerator()
        {
            lock (InternetExplorerClass.Windows) return InternetExplorerClass.Windows.ToArray().GetEnumerator();
        }
    }
}

namespace mshtml
{
    public class HTMLElement : IHTMLElement
    {
        public readonly string tagName;
        readonly Dictionary<string, object> attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal Action onclick;

        public HTMLElement(string tagName, params string[] attributePairs)
        {
            this.tagName = tagName;
            for (int i = 0; i + 1 < attributePairs.Length; i += 2)
                attributes[attributePairs[i]] = attributePairs[i + 1];
        }

        public string innerHTML { get; set; }
        public string innerText { get; set; }

        public object getAttribute(string name, int flags)
        {
            object value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        public void setAttribute(string name, object value, int flags)
        {
            attributes[name] = value;
        }

        /// <summary>
        /// Only the element's onclick action runs here; an anchor's href is not followed, as it
        /// would be in Internet Explorer.
        /// </summary>
        public void click()
        {
            if (onclick != null) onclick();
        }

        internal string Value { get { return (string)getAttribute("value", 0) ?? string.Empty; } }
    }

    public class HTMLElementCollection : IHTMLElementCollection
    {
        readonly List<HTMLElement> elements;

        public HTMLElementCollection(IEnumerable<HTMLElement> elements)
        {
            this.elements = elements.ToList();
        }

        public IEnumerator GetEnumerator() { return elements.GetEnumerator(); }

        public dynamic tags(object tagName)
        {
            return new HTMLElementCollection(elements.Where(e => e.tagName.Equals((string)tagName, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class HTMLDocument : IHTMLDocument2
    {
        public readonly string title;
        public readonly string url;
        public readonly string domain;
        readonly HTMLElement body = new HTMLElement("body");
        readonly List<HTMLElement> elements = new List<HTMLElement>();
        // The page's script functions by name; each takes the call's arguments as written.
        internal readonly Dictionary<string, Action<string[]>> scripts = new Dictionary<string, Action<string[]>>();

        public HTMLDocument(Uri url, string title, string bodyHtml, IEnumerable<HTMLElement> inputs)
        {
            this.url = url.ToString();
            domain = url.Host;
            this.title = title;
            elements.Add(new HTMLElement("title") { innerText = title });
            elements.Add(body);
            elements.AddRange(inputs);
            body.innerHTML = bodyHtml;
        }

        public IHTMLElementCollection all { get { return new HTMLElementCollection(elements); } }

        /// <summary>
        /// Always the body here, whereas in mshtml it is the element that has the focus.
        /// </summary>
        public IHTMLElement activeElement { get { return body; } }

        public IHTMLWindow2 parentWindow { get; internal set; }

        internal HTMLElement Element(string id)
        {
            return elements.FirstOrDefault(e => id.Equals(e.getAttribute("id", 0)) || id.Equals(e.getAttribute("name", 0)));
        }
    }

    public class HTMLWindow : IHTMLWindow2
    {
        readonly SHDocVw.InternetExplorerClass browser;

        public HTMLWindow(SHDocVw.InternetExplorerClass browser)
        {
            this.browser = browser;
        }

        public IHTMLDocument2 document { get { return browser.Document; } }

        // Runs "name(arg, ...)", with or without a "javascript:" prefix; an unknown function is a
        // script error, as IE reports it.
        public object execScript(string code, string language)
        {
            string call = code.Trim().TrimEnd(';');
            if (call.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                call = call.Substring("javascript:".Length);
            int open = call.IndexOf('(');
            string name = open < 0 ? call : call.Substring(0, open);
            string[] args = open < 0 ? new string[0] : call.Substring(open + 1).TrimEnd(')').Split(',').Select(a => a.Trim().Trim('"')).ToArray();

            Action<string[]> script;
            if (!((HTMLDocument)browser.Document).scripts.TryGetValue(name, out script))
                throw new COMException("Could not complete the operation due to error 80020101.", unchecked((int)0x80020101));
            script(args);
            return null;
        }
    }
}
