/*
 * Every request passes through one handler, which runs a fixed sequence. It checks the Basic
 * credentials, resolves and creates the user's folder through DirManager, maps the request path
 * into that folder with MapPath, then dispatches on the HTTP method. PROPFIND builds a DAV
 * multistatus XML reply from PropFind and Entry. The other methods act directly on the file system
 * and answer with status codes only. A failed login gets 401 with a challenge, a path leading
 * outside the folder gets 403, and an unlisted method gets 405.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ZalriTec.Server
{
    /// <summary>
    /// The WebDAV handling: HTTP Basic authentication against UserManager, and the methods a
    /// printer sending scans and a user browsing them need, each kept inside the user's folder.
    /// </summary>
    class WebDavServerStartup
    {
        /// <summary>
        /// Every element of the PROPFIND reply is in this namespace, and PropFind binds it to the
        /// prefix D on the root element.
        /// </summary>
        static readonly XNamespace Dav = "DAV:";

        public void Configure(IApplicationBuilder app)
        {
            // app.Run makes Handle terminal, so every request reaching this pipeline is answered
            // here and nothing registered after it runs.
            app.Run(Handle);
        }

        static async Task Handle(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;

            // Authentication comes before any file system access, so a request without valid
            // credentials never touches a folder.
            UserManager.User user = Authenticate(request);
            if (user == null)
            {
                response.StatusCode = 401;
                response.Headers["WWW-Authenticate"] = "Basic realm=\"SYTEBEX Scan Receiver\"";
                return;
            }

            // The root is made absolute so that MapPath's prefix comparison works on full paths.
            // CreateDirectory gives a user a folder on first use and does nothing when it already
            // exists.
            string root = Path.GetFullPath(DirManager.Instance.getUserRoot(user));
            Directory.CreateDirectory(root);
            string path = MapPath(root, request.Path.Value);
            if (path == null)
            {
                response.StatusCode = 403;
                return;
            }

            switch (request.Method)
            {
                case "OPTIONS":
                    // Only DAV class 1 is advertised, with no locking. Allow lists exactly the
                    // methods the switch handles.
                    response.Headers["DAV"] = "1";
                    response.Headers["Allow"] = "OPTIONS, PROPFIND, MKCOL, PUT, GET, HEAD, DELETE";
                    break;
                case "PROPFIND":
                    await PropFind(context, path);
                    break;
                case "MKCOL":
                    // An existing target gives 405, and a missing parent gives 409. For example,
                    // MKCOL /a/b while /a is absent answers 409. The root itself always exists, so
                    // it falls into the first case.
                    if (Directory.Exists(path) || File.Exists(path))
                        response.StatusCode = 405;
                    else if (!Directory.Exists(Path.GetDirectoryName(path)))
                        response.StatusCode = 409;
                    else
                    {
                        Directory.CreateDirectory(path);
                        response.StatusCode = 201;
                    }
                    break;
                case "PUT":
                    if (Directory.Exists(path))
                        response.StatusCode = 405;
                    else if (!Directory.Exists(Path.GetDirectoryName(path)))
                        response.StatusCode = 409;
                    else
                    {
                        // The status is chosen before File.Create, because after that call the
                        // file exists either way: 204 when an existing file is overwritten (Create
                        // truncates it), 201 when it is new.
                        response.StatusCode = File.Exists(path) ? 204 : 201;
                        using (FileStream file = File.Create(path))
                            await request.Body.CopyToAsync(file);
                    }
                    break;
                case "GET":
                case "HEAD":
                    if (!File.Exists(path))
                    {
                        // A folder cannot be downloaded, so it gives 405; a path that is neither
                        // file nor folder gives 404.
                        response.StatusCode = Directory.Exists(path) ? 405 : 404;
                        break;
                    }
                    var info = new FileInfo(path);
                    response.ContentType = "application/octet-stream";
                    response.ContentLength = info.Length;
                    // The "R" format yields the RFC 1123 date form that HTTP headers use.
                    response.Headers["Last-Modified"] = info.LastWriteTimeUtc.ToString("R");
                    if (request.Method == "GET")
                        await response.SendFileAsync(path);
                    break;
                case "DELETE":
                    // MapPath returns root itself for the folder's own path, so this equality
                    // catches every spelling of the root and keeps the user's folder from being
                    // deleted.
                    if (path == root)
                        response.StatusCode = 403;
                    else if (File.Exists(path))
                    {
                        File.Delete(path);
                        response.StatusCode = 204;
                    }
                    else if (Directory.Exists(path))
                    {
                        // Recursive, so a folder is removed with everything in it.
                        Directory.Delete(path, true);
                        response.StatusCode = 204;
                    }
                    else
                        response.StatusCode = 404;
                    break;
                default:
                    response.StatusCode = 405;
                    break;
            }
        }

        static UserManager.User Authenticate(HttpRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic "))
                return null;
            string pair;
            try
            {
                // Substring(6) drops "Basic ". Malformed Base64 throws FormatException, which
                // becomes null and so a 401.
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            int colon = pair.IndexOf(':');
            // The split is at the first colon, so a password may itself contain colons:
            // "admin:a:b" gives id admin and password "a:b". A pair with no colon logs nobody in.
            return colon < 0 ? null : UserManager.Instance.login(pair.Substring(0, colon), pair.Substring(colon + 1));
        }

        /// <summary>
        /// The file system path of a request path under root, or null when it would lead outside.
        /// </summary>
        public static string MapPath(string root, string requestPath)
        {
            // Backslashes become slashes and outer slashes are trimmed so that Path.Combine treats
            // the result as relative. For example, "/scan/a.pdf" becomes "scan/a.pdf".
            string relative = (requestPath ?? string.Empty).Replace('\\', '/').Trim('/');
            // GetFullPath resolves ".." segments, so root C:\r with "../x" becomes C:\x, which
            // then fails the prefix check below.
            string path = Path.GetFullPath(Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar)));
            string trimmed = path.TrimEnd(Path.DirectorySeparatorChar);
            string rootTrimmed = root.TrimEnd(Path.DirectorySeparatorChar);
            if (trimmed == rootTrimmed)
                return root;
            // The appended separator keeps a sibling such as C:\r2 from passing as inside C:\r.
            return trimmed.StartsWith(rootTrimmed + Path.DirectorySeparatorChar) ? trimmed : null;
        }

        static async Task PropFind(HttpContext context, string path)
        {
            bool isDir = Directory.Exists(path);
            if (!isDir && !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }

            // The href repeats the request's own path, including any PathBase. An empty path
            // becomes "/", and a collection gets a trailing slash so that its children's hrefs can
            // be appended.
            string href = context.Request.PathBase.Add(context.Request.Path).Value;
            if (string.IsNullOrEmpty(href)) href = "/";
            if (isDir && !href.EndsWith("/")) href += "/";

            var multistatus = new XElement(Dav + "multistatus", new XAttribute(XNamespace.Xmlns + "D", Dav.NamespaceName));
            multistatus.Add(Entry(href, isDir ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path)));
            // Depth "0" lists the resource alone. Any other value, including an absent header or
            // "infinity", lists it plus one level of children, sorted by name, with escaped names
            // and a trailing slash on folders.
            if (isDir && context.Request.Headers["Depth"] != "0")
            {
                foreach (FileSystemInfo child in new DirectoryInfo(path).EnumerateFileSystemInfos().OrderBy(i => i.Name))
                    multistatus.Add(Entry(href + Uri.EscapeDataString(child.Name) + (child is DirectoryInfo ? "/" : ""), child));
            }

            context.Response.StatusCode = 207;
            context.Response.ContentType = "application/xml; charset=utf-8";
            // XElement.ToString omits the XML declaration, so the declaration is prepended by
            // hand. 207 is Multi-Status.
            await context.Response.WriteAsync(new XDocument(new XDeclaration("1.0", "utf-8", null), multistatus).Declaration + multistatus.ToString(), Encoding.UTF8);
        }

        static XElement Entry(string href, FileSystemInfo info)
        {
            // A folder gets a collection child in resourcetype; for a file the null content leaves
            // resourcetype empty. Only files get getcontentlength.
            var prop = new XElement(Dav + "prop",
                new XElement(Dav + "displayname", info.Name),
                new XElement(Dav + "resourcetype", info is DirectoryInfo ? new XElement(Dav + "collection") : null),
                new XElement(Dav + "getlastmodified", info.LastWriteTimeUtc.ToString("R")));
            if (info is FileInfo)
                prop.Add(new XElement(Dav + "getcontentlength", ((FileInfo)info).Length));
            return new XElement(Dav + "response",
                new XElement(Dav + "href", href),
                new XElement(Dav + "propstat", prop, new XElement(Dav + "status", "HTTP/1.1 200 OK")));
        }
    }
}
