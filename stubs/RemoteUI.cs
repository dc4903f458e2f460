// Stand-in for the printer's Remote UI (a device that does not exist here): the pages that
// RUI_Controller reads and the page scripts it calls, at http://<RUI_DEVICE_HOST>:8000/.
// The device's account and address book PIN come from RUI_DEVICE_ID, RUI_DEVICE_PASSWORD and
// RUI_DEVICE_PIN (no PIN page when unset); no account is built in. The address book lives in this
// process and keeps what Submit() stored. RUI_DEVICE_LOGIN=iccard gives the IC card login page,
// RUI_DEVICE_CHANGE_PASSWORD (set) the Change Password page after each login, and
// RUI_DEVICE_CERTIFICATE=untrusted IE's certificate error page before the device's first page.
using System;
using System.Collections.Generic;
using System.Linq;
using mshtml;

namespace SHDocVw
{
    static class RemoteUI
    {
        const string Model = "iR-ADV C5535";

        // One address a line: no, name, e-mail, destination, user.
        static readonly List<string[]> addressBook = new List<string[]>();

        internal class Session
        {
            public bool loggedIn;
            public bool pinPassed;
            public bool certificateOverridden;
            public string addressClass;
        }

        static string Setting(string name, string defaultValue)
        {
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }

        internal static HTMLDocument Open(InternetExplorerClass ie, Uri url)
        {
            if (url.Host != Setting("RUI_DEVICE_HOST", "127.0.0.1") || url.Port != 8000)
                return new HTMLDocument(url, "페이지를 표시할 수 없습니다", "", new HTMLElement[0]);

            if (Setting("RUI_DEVICE_CERTIFICATE", "") == "untrusted" && !ie.Session.certificateOverridden)
            {
                // IE blocks the device's HTTPS page; its override link goes on to the device.
                HTMLElement overrideLink = new HTMLElement("a", "id", "overridelink");
                overrideLink.onclick = () => { ie.Session.certificateOverridden = true; ie.Show(Open(ie, url)); };
                return new HTMLDocument(url, "인증서 오류: 탐색이 차단됨", "", new[] { overrideLink });
            }

            switch (url.AbsolutePath.TrimEnd('/'))
            {
                case "":
                    return ie.Session.loggedIn ? Portal(ie) : Login(ie);
                case "/logout":
                    ie.Session.loggedIn = ie.Session.pinPassed = false;
                    return Login(ie);
                case "/address":
                    return ie.Session.loggedIn ? AddressLists(ie) : Login(ie);
                default:
                    return new HTMLDocument(url, "HTTP 404 찾을 수 없습니다", "", new HTMLElement[0]);
            }
        }

        static HTMLDocument Login(InternetExplorerClass ie)
        {
            if (Setting("RUI_DEVICE_LOGIN", "") == "iccard")
            {
                HTMLElement ok = new HTMLElement("a", "href", "javascript:ok(login);");
                HTMLDocument card = new HTMLDocument(Url("/"), "IC Card: " + Model, "", new[] { new HTMLElement("input", "name", "userID"), new HTMLElement("input", "name", "password", "type", "password"), ok });
                ok.onclick = () => LogIn(ie, card.Element("userID").Value, card.Element("password").Value);
                return card;
            }
            HTMLDocument page = new HTMLDocument(Url("/"), "Login: " + Model, "", new[] { new HTMLElement("input", "name", "USERNAME"), new HTMLElement("input", "name", "PASSWORD_T", "type", "password") });
            page.scripts["login"] = args => LogIn(ie, page.Element("USERNAME").Value, page.Element("PASSWORD_T").Value);
            return page;
        }

        static void LogIn(InternetExplorerClass ie, string user, string password)
        {
            string id = Setting("RUI_DEVICE_ID", ""), pw = Setting("RUI_DEVICE_PASSWORD", "");
            ie.Session.loggedIn = id.Length > 0 && user == id && password == pw;
            if (!ie.Session.loggedIn)
                ie.Show(Login(ie));
            else
                ie.Show(Setting("RUI_DEVICE_CHANGE_PASSWORD", "").Length > 0 ? Page(ie, "/password/", "Remote UI: Change Password: " + Model) : Portal(ie));
        }

        static Uri Url(string path)
        {
            return new Uri("http://" + Setting("RUI_DEVICE_HOST", "127.0.0.1") + ":8000" + path);
        }

        static HTMLDocument Portal(InternetExplorerClass ie)
        {
            return Page(ie, "/portal/", "Remote UI: Portal: " + Model);
        }

        static HTMLDocument AddressLists(InternetExplorerClass ie)
        {
            return Page(ie, "/address/", "Remote UI: Address Lists: " + Model);
        }

        // A page of the logged-in device, with the scripts every such page has.
        static HTMLDocument Page(InternetExplorerClass ie, string path, string title, string bodyHtml = "", params HTMLElement[] inputs)
        {
            HTMLDocument page = new HTMLDocument(Url(path), title, bodyHtml, inputs);
            page.scripts["toPortalPage"] = args => ie.Show(Portal(ie));
            page.scripts["tpcp_leap_link"] = args => ie.Show(AddressLists(ie));
            page.scripts["select_adrs"] = args => ie.Show(AddressList(ie, args[0]));
            return page;
        }

        static HTMLDocument AddressList(InternetExplorerClass ie, string listNo)
        {
            string pin = Setting("RUI_DEVICE_PIN", "");
            if (pin.Length > 0 && !ie.Session.pinPassed)
            {
                HTMLDocument pinPage = Page(ie, "/address/pin/", "Remote UI: Address Book PIN: " + Model, "", new HTMLElement("input", "id", "PASSWORD", "type", "password"));
                pinPage.scripts["OK_click"] = args =>
                {
                    ie.Session.pinPassed = pinPage.Element("PASSWORD").Value == pin;
                    ie.Show(AddressList(ie, listNo));
                };
                return pinPage;
            }

            // List 1 is the device's address book; the others are empty here.
            List<string[]> entries = listNo == "1" ? addressBook : new List<string[]>();
            string script = entries.Count == 0 ? "var adrsList = {  };"
                : "var adrsList = [ " + string.Join("\n,", entries.Select(e => e[0] + ",\"" + string.Join("\",\"", e.Skip(1)) + "\"")) + "\n ];";
            HTMLDocument list = Page(ie, "/address/" + listNo + "/", "Remote UI: Address List " + listNo + ": " + Model, "<script>\n" + script + "\n</script>");
            list.scripts["Go_NextPage"] = args => ie.Show(NewAddressClass(ie));
            return list;
        }

        // Register New Address: the address class first (2 e-mail, 7 file), then its fields.
        static HTMLDocument NewAddressClass(InternetExplorerClass ie)
        {
            HTMLDocument page = Page(ie, "/address/1/new/", "Remote UI: Register New Address: " + Model, "", new HTMLElement("select", "name", "Class"));
            page.scripts["DropDownListSelect"] = args => ie.Session.addressClass = args[1];
            page.scripts["Go_NextPage"] = args =>
            {
                if (ie.Session.addressClass == "2")
                    ie.Show(NewAddress(ie, new HTMLElement("input", "id", "ANAME"), new HTMLElement("input", "id", "AAD1")));
                else if (ie.Session.addressClass == "7")
                {
                    HTMLElement[] fields = { new HTMLElement("input", "id", "ANAME"), new HTMLElement("select", "id", "APRTCL"), new HTMLElement("input", "id", "AAD1") };
                    HTMLDocument file = NewAddress(ie, fields);
                    // The protocol chosen, the form shows the folder and account fields too.
                    file.scripts["TransitionFunc"] = a => ie.Show(NewAddress(ie, fields.Concat(new[] { "APATH", "AUSER", "APWORD", "APWORD_RE" }.Select(id => new HTMLElement("input", "id", id))).ToArray()));
                    ie.Show(file);
                }
            };
            return page;
        }

        static HTMLDocument NewAddress(InternetExplorerClass ie, params HTMLElement[] fields)
        {
            HTMLDocument page = Page(ie, "/address/1/new/", "Remote UI: Register New Address: " + Model, "", fields);
            Func<string, string> field = id => page.Element(id) == null ? string.Empty : page.Element(id).Value;
            page.scripts["OkClick"] = args => { };
            page.scripts["Submit"] = args =>
            {
                // A file address needs its password twice alike; an address needs a name.
                if (field("ANAME").Length == 0 || field("APWORD") != field("APWORD_RE"))
                    return;
                bool email = page.Element("APRTCL") == null;
                addressBook.Add(new[] { (addressBook.Count + 1).ToString(), field("ANAME"), email ? field("AAD1") : "", email ? "" : field("AAD1") + field("APATH"), field("AUSER") });
                ie.Show(AddressList(ie, "1"));
            };
            return page;
        }
    }
}
