/*
 * Automates a hidden Internet Explorer instance over COM to sign in to a device's Remote UI on
 * port 8000 and add entries to its address book. A caller starts or reuses the browser, calls
 * isRUIWeb to navigate, log in and pass any address-book PIN, then calls SetValues to stage an
 * entry and AddNewAddress to walk the list, add, type and form pages by running the page's own
 * script functions. Every step shares the browser, document, element-collection and window fields,
 * so each method acts on whatever page the previous step left loaded. Failures reach the caller as
 * a false result plus ErrorMsg, or as a line written through Log, which must be assigned before
 * any call that can fail.
 */
using mshtml;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace AddrRegisterUI
{
    public class RUI_Controller
    {
        #region 외부 정의함수

        // FindWindow : 윈도우핸들 찾기, IE11 Alert 창 닫기
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);

        // FindWindowEx : 윈도우핸들 찾기, IE11 Alert 창 닫기
        [DllImport("user32.dll")]
        public static extern int FindWindowEx(int hWnd1, int hWnd2, string lpsz1, string lpsz2);

        // SendMessage : 윈도우핸들 전송, IE11 Alert 창 닫기
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        // BM_CLICK : SendMessage 버튼 Click -> 245
        public const int BM_CLICK = 0xf5;

        #endregion

        #region 인터넷 익스플러러 및 브라우저 설정
        private LogWriter log;
        private readonly string productName;
        private readonly string className;

        /// <summary>
        /// Both browser fields hold the same COM object after RunWebBrowser: webBrowser is used for
        /// navigation and the document, iExplorer for ReadyState.
        /// </summary>
        private SHDocVw.InternetExplorer iExplorer;
        private SHDocVw.IWebBrowserApp webBrowser;
        /// <summary>
        /// These document, collection and window fields are cached from the most recently loaded
        /// page and overwritten by almost every method, so each method re-reads them after a
        /// navigation before using them.
        /// </summary>
        private mshtml.IHTMLDocument2 hTMLDoc2;
        private mshtml.IHTMLElementCollection hTMLElementCollection;

        private mshtml.IHTMLWindow2 htmlWindow2;

        /// <summary>
        /// Starts false, so the browser stays hidden unless SetWebBrowserVisible(true) is called
        /// before RunWebBrowser; the popup handlers reapply this flag as well.
        /// </summary>
        private Boolean webBrowserVisible = false;

        /// <summary>
        /// Holds the last failure text meant for the user; nothing clears it on success, so a
        /// caller should read it only after a false result.
        /// </summary>
        public string ErrorMsg;
        /// <summary>
        /// Filled by GetAddressList with the raw text of each script array entry; left unchanged
        /// when the page reports an empty list.
        /// </summary>
        public string[] adrsList;

        /// <summary>
        /// Set by SetValues and read by SetAddressValue: addressType is "2" for an e-mail entry and
        /// "7" for a file-server entry.
        /// </summary>
        private string addressType;
        private string addressName;
        private string emailAddress;

        private string protocol;
        private string hostAddress;
        private string folderPath;
        private string userId;
        private string userPw;

        /// <summary>
        /// Stored only after the device has accepted the PIN, then reused by GoAddressList and by
        /// the re-login inside AddNewAddress.
        /// </summary>
        private string abkPIN;
        // ========================================================================================
        public LogWriter Log
        {
            get { return log; }
            set { log = value; }
        }

        public RUI_Controller()
        {
            // Used only to prefix log lines.
            productName = System.Windows.Forms.Application.ProductName;
            className = this.GetType().Name;
        }

        // ========================================================================================
        public void Dispose()
        {
            // Dispose closes the browser process that RunWebBrowser started.
            if (webBrowser != null)
            {
                webBrowser.Quit();
                // webBrowser is iExplorer: the browser is quit once, and a second Dispose quits nothing.
                webBrowser = null;
                iExplorer = null;
            }

            if (iExplorer != null)
            {
                // This block runs only when iExplorer still holds an object while webBrowser is
                // null.
                iExplorer.Quit();
            }
        }

        // RunWebBrowser : IE 브라우저 실행
        public void RunWebBrowser()
        {
            try
            {
                // Starts a new browser process through COM. If this fails, the fields keep their
                // previous values, the error is only logged, and later calls that use webBrowser
                // will throw.
                iExplorer = new SHDocVw.InternetExplorer();
                webBrowser = iExplorer;
                webBrowser.Visible = webBrowserVisible;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - COMException : {3}",
                    productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
            }
            catch (Exception e)
            {
                Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3} /{4}",
                    productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, e.StackTrace));
            }
        }

        // SetWebBrowserVisible : 브라우저 Visible 설정
        public void SetWebBrowserVisible(Boolean value)
        {
            webBrowserVisible = value;
        }

        // WaitPageLoading : 페이지 로딩
        public void WaitPageLoading(int millisecondsTimeout)
        {
            // The argument is the sleep between polls, not a total timeout: with 100 and a page
            // that finishes after 350 ms, the loop returns after about 400 ms, and it never
            // returns while the page stays busy. RunWebBrowser must have succeeded first.
            while (webBrowser.Busy || iExplorer.ReadyState != SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE)
            {
                Thread.Sleep(millisecondsTimeout);
            }
        }

        // isAliveWebBrowser : IE 브라우저 State 체크
        public Boolean isAliveWebBrowser()
        {
            try
            {
                // Stop is used as a liveness probe: any exception, including a null field or a
                // closed browser, counts as not alive. As a side effect it halts any navigation in
                // progress.
                webBrowser.Stop();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean isDeviceList(string webLocationName)
        {
            // Matches the page title against the listed model families by substring. A false
            // result sets ErrorMsg, but RUILogin still goes on with its generic login form, so
            // that message stands only if nothing later replaces it.
            if (webLocationName.Contains("iR-ADV 45") ||
                webLocationName.Contains("iR-ADV C35") ||
                webLocationName.Contains("iR-ADV C55") ||
                webLocationName.Contains("iR-ADV 47") ||
                webLocationName.Contains("iR-ADV C37") ||
                webLocationName.Contains("iR-ADV C57") ||
                webLocationName.Contains("iR26")) // iR26xx 기종 추가
            {
                return true;
            }
            ErrorMsg = "대상 기종을 확인해 주십시오.";
            return false;
        }
            #endregion

            #region 웹 리모트(RUI) 설정

            // RUI 연결 체크
            public Boolean isRUIWeb(string ipAddress, string adminId, string adminPw, string pin)
            {
                try
                {
                    if (!isAliveWebBrowser())
                    {
                        RunWebBrowser();
                    }
                    // Dismisses a possible IE11 prompt before navigating; this needs webBrowser to
                    // be set, which the check above ensures when the start succeeds.
                    PopupIE11Click();
                    
                    object objMissing = null;
                    // The Remote UI is always reached over plain http on port 8000; a null object
                    // is passed for each optional Navigate argument.
                    webBrowser.Navigate(string.Format("http://{0}:8000/", ipAddress), ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                    WaitPageLoading(100);
                    hTMLElementCollection = webBrowser.Document.all;

                    // Only title elements with text are examined. An error title returns false at
                    // once. Any other title leads to a login attempt, and a failed login moves on
                    // to the next title. With no usable title the method falls through to the
                    // final false without setting ErrorMsg.
                    foreach (mshtml.IHTMLElement element  in hTMLElementCollection.tags("title"))
                    {
                        if (element.innerText != null)
                        {
                            if (element.innerText.Contains("HTTP 404 찾을 수 없습니다"))
                            {
                                ErrorMsg = "웹 페이지를 찾을 수 없음";
                                return false;
                            }
                            else if (element.innerText.Contains("페이지를 표시할 수 없습니다"))
                            {
                                ErrorMsg = "웹 페이지를 표시할 수 없음";
                                return false;
                            }
                            // 근거리 디바이스 연결 시 보안 인증 창 확인
                            else if (element.innerText.Contains("인증서 오류: 탐색이 차단됨"))
                            {
                                if (!AuthenticationCertificate(hTMLElementCollection))
                                {
                                    ErrorMsg = "웹 페이지 인증서 오류";
                                    return false;
                                }
                            }

                            // 로그인 페이지
                            if (RUILogin(adminId, adminPw))
                            {
                                // 관리자 비밀번호 설정 시, pin번호 Enable일 경우 체크
                                webBrowser.Navigate(string.Format("http://{0}:8000/address", ipAddress), ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                                WaitPageLoading(100);
                                // htmlWindow2 must point at the address page here, because
                                // isPINPass runs OK_click through this field and not through a
                                // parameter.
                                htmlWindow2 = webBrowser.Document.parentWindow;
                                // select_adrs(1) opens list 1, the device list in GetAddressList's
                                // numbering, which is where the device asks for the address-book
                                // PIN if one is set.
                                htmlWindow2.execScript("select_adrs(1)", "javascript");
                                WaitPageLoading(100);

                                if (!isPINPass(pin))
                                {
                                    return false;
                                }
                                // tpcp_leap_link(0) leaves the list page, so the browser ends on
                                // the page that AddNewAddress tests for by title.
                                htmlWindow2.execScript("tpcp_leap_link(0)", "javascript");
                                WaitPageLoading(100);
                                return true;
                            }
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - ThreadAbortException : {3} /{4}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message, ex.StackTrace));
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3} /{4}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, e.StackTrace));
                }
                // Reached after a caught exception, when no title had text, or when every login
                // attempt failed.
                return false;
            }

            // 근거리 디바이스 연결 시 보안 인증창 처리: the device's certificate is not trusted, so the
            // warning is not clicked through and the admin account is not sent; the caller reports it.
            public Boolean AuthenticationCertificate(mshtml.IHTMLElementCollection htmlElements)
            {
                return false;
            }

            // 리모트 UI 로그인
            public Boolean RUILogin(string adminId, string adminPw)
            {
                try
                {
                    // When the title shows a session is already open, the code logs out through
                    // /logout on the current page's host, so the login always starts from the
                    // login form.
                    if (webBrowser.LocationName.Contains("리모트 UI") ||
                        webBrowser.LocationName.Contains("Remote UI"))
                    {
                        object objMissing = null;
                        webBrowser.Navigate(string.Format("http://{0}:8000/logout", webBrowser.Document.domain), ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                        WaitPageLoading(100);
                    }

                    hTMLDoc2 = (mshtml.IHTMLDocument2)webBrowser.Document;
                    hTMLElementCollection = hTMLDoc2.all;
                    // The login form is chosen by title: the IC card page, then the listed model
                    // families, which use a script login, and otherwise a department-ID form.
                    // Field names differ for each, and a field that is not found is silently
                    // skipped.
                    if (webBrowser.LocationName.Contains("IC카드인증") ||
                        webBrowser.LocationName.Contains("IC Card"))
                    {
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "userID", "value", adminId);
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "password", "value", adminPw);
                        HTMLElementClick(hTMLElementCollection, "a", "href", "javascript:ok(login);");
                    }
                    else if (isDeviceList(webBrowser.LocationName))
                    {
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "USERNAME", "value", adminId);
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "PASSWORD_T", "value", adminPw);
                        htmlWindow2 = hTMLDoc2.parentWindow;
                        htmlWindow2.execScript("login()", "javascript");
                    }
                    else
                    {
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "deptid", "value", adminId);
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "name", "password", "value", adminPw);
                        HTMLElementClick(hTMLElementCollection, "input", "value", "로그인");
                    }
                    // Closes a page message box that the submit may open, such as one reporting a
                    // rejected login, before waiting for the next page.
                    PopupAlertClick();
                    WaitPageLoading(100);

                    // A forced password-change page is skipped with toPortalPage, so the login
                    // still counts as successful.
                    if (webBrowser.LocationName.Contains("비밀번호 변경") ||
                        webBrowser.LocationName.Contains("Change Password"))
                    {
                        htmlWindow2 = webBrowser.Document.parentWindow;
                        htmlWindow2.execScript("toPortalPage()", "javascript");
                    }
                    WaitPageLoading(100);

                    // Success is judged only by the final page title; any other title sets the
                    // account error.
                    if (webBrowser.LocationName.Contains("리모트 UI") ||
                        webBrowser.LocationName.Contains("Remote UI"))
                    {
                        return true;
                    }

                    ErrorMsg = "관리자 계정을 확인해 주십시오.";
                    return false;
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - ThreadAbortException : {3} /{4}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message, ex.StackTrace));
                    // Exceptions return false without setting ErrorMsg.
                    return false;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3} /{4}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message, e.StackTrace));
                    return false;
                }
            }

            // PIN 번호가 설정되어 있을 경우 실행
            public Boolean isPINPass(string pin)
            {
                // Does nothing and returns true unless the current title contains "PIN". A null or
                // empty pin fails at once; otherwise the PIN counts as accepted only if the title
                // no longer contains "PIN" after OK_click.
                if (webBrowser.LocationName.Contains("PIN"))
                {
                    if (string.IsNullOrEmpty(pin))
                    {
                        ErrorMsg = "주소록 PIN 번호를 설정해 주십시오.";
                        return false;
                    }
                    else
                    {
                        hTMLDoc2 = (mshtml.IHTMLDocument2)webBrowser.Document;
                        hTMLElementCollection = hTMLDoc2.all;
                        // Finds the input whose id equals PASSWORD, ignoring case, and sets its
                        // value.
                        HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "PASSWORD", "value", pin);
                        htmlWindow2.execScript("OK_click()", "javascript");
                        WaitPageLoading(100);

                        if (!webBrowser.LocationName.Contains("PIN"))
                        {
                            // Remembered so that later list navigation and re-login can answer the
                            // PIN prompt without the caller supplying it again.
                            abkPIN = pin;
                        }
                        else
                        {
                            ErrorMsg = "주소록 PIN 번호를 확인해 주십시오.";
                            return false;
                        }
                    }
                }
                return true;
            }

            // IE11 Alert 창 처리
            public void PopupIE11Click()
            {
                // The 400 ms sleep gives the dialog time to appear. The dialog is then found by
                // its window title and its button by caption, and the button is clicked with
                // BM_CLICK (0xF5). Window handles are cast to int for these imports.
                Thread.Sleep(400);
                int hwndMain = (int)FindWindow(null, "Internet Explorer 11");
                int hwndChild = FindWindowEx(hwndMain, 0, "Button", "나중에 다시 확인(&A)");

                if (hwndMain > 0)
                {
                    SendMessage(hwndChild, BM_CLICK, 0, 1);
                }
                // After each dialog check the browser's visibility is set back to the stored flag.
                webBrowser.Visible = webBrowserVisible;
            }

            // 익스플로어 Alert 버튼 처리
            public void PopupAlertClick()
            {
                Thread.Sleep(400);
                // Same approach as PopupIE11Click, for the browser's page message box and its
                // confirm button.
                int hwndMain = (int)FindWindow(null, "웹 페이지 메시지");
                int hwndChild = FindWindowEx(hwndMain, 0, "Button", "확인");
                if (hwndMain > 0)
                {
                    SendMessage(hwndChild, BM_CLICK, 0, 1);
                }
                webBrowser.Visible = webBrowserVisible;
            }

            // 동일한 Address Lists Name가 존재하는지 체크
            public Boolean isContainsAddressName(string addrName)
            {
                // Loads list 1 and compares the second comma-separated field of each entry, with
                // quotes removed and trimmed, to addrName exactly and case-sensitively. Example:
                // entry 12,"Scan ",x,y splits into 4 fields; the second field split on the quote
                // gives ["", "Scan ", ""], so the compared name is "Scan". Entries with fewer than
                // 4 fields are skipped.
                try
                {
                    if (GetAddressList("1"))
                    {
                        foreach (string adrs in adrsList)
                        {
                            //addrs_no, adrs_name, email, destination, user_id -> [0] ~ [4]
                            string[] adr = adrs.Split(',');
                            if (adr.Length > 3)
                            {
                                string[] intern = adr[1].Split('\"');
                                if (intern.Length > 2)
                                {
                                    string compare = intern[1].Trim();
                                    if (compare.Equals(addrName))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
                    return false;
                }
            }

            // 주소 리스트(1,2,3)에 해당 하는 값 가져오기
            public Boolean GetAddressList(string adrsNo)
            {
                // 1 : 기기
                // 2 : 그룹
                // 3 : 개인
                try
                {
                    // The window is read fresh from the current document and stored in
                    // htmlWindow2, which the PIN check inside GoAddressList relies on.
                    hTMLDoc2 = (mshtml.IHTMLDocument2)webBrowser.Document;
                    htmlWindow2 = hTMLDoc2.parentWindow;
                    if (GoAddressList(htmlWindow2, adrsNo))
                    {
                        // The focused element's HTML is expected to contain the script that
                        // declares the list as a JavaScript array literal.
                        string innerHtml = htmlWindow2.document.activeElement.innerHTML;
                        if (!innerHtml.Contains("var adrsList = {  };"))
                        {
                            // Keeps the text between "var adrsList = [ " and "\n ];" and splits it
                            // on "\n,". For example, "var adrsList = [ a\n,b\n ];" gives ["a",
                            // "b"]. If the opening marker is missing, indexing [1] throws, and the
                            // catch returns false.
                            adrsList = innerHtml.Split(new string[] { "var adrsList = [ " }, StringSplitOptions.None)[1].Split(new string[] { "\n ];" }, StringSplitOptions.None)[0].Split(new string[] { "\n," }, StringSplitOptions.None);
                        }

                        // Leaves the list page with the same script isRUIWeb uses, so a following
                        // call starts from the same page again.
                        htmlWindow2.execScript("tpcp_leap_link(0)", "javascript");
                        WaitPageLoading(100);

                        return true;
                    }
                    return false;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // 주소 등록 설정
            public void SetValues(string _addressName, string _addressType, Boolean _isSsl, string _emailAddress, string _protocol, string _hostAddress, string _folderPath, string _userId, string _userPw)
            {
                addressName = _addressName;
                if (_addressType.Equals("0"))
                {
                    addressType = "2";
                    emailAddress = _emailAddress;
                }
                else if (_addressType.Equals("1"))
                {
                    addressType = "7";
                    if (_protocol.Equals("FTP"))
                    {
                        protocol = "6";
                        if (_isSsl) hostAddress = string.Format("ftps://{0}", _hostAddress);
                        else hostAddress = _hostAddress;
                    }
                    else if (_protocol.Equals("SMB"))
                    {
                        protocol = "7";
                        hostAddress = _hostAddress;
                    }
                    else
                    {
                        protocol = "12";
                        if (_isSsl) hostAddress = string.Format("https://{0}", _hostAddress);
                        else hostAddress = string.Format("http://{0}", _hostAddress);
                    }
                    folderPath = _folderPath;
                    userId = _userId;
                    userPw = _userPw;
                }
            }

            // 주소록 등록
            public Boolean AddNewAddress(string ipAddress, string adminId, string adminPw)
            {
                try
                {
                    if (!isAliveWebBrowser())
                    {
                        RunWebBrowser();
                    }
                    
                    // The form is driven only from the address-lists page. From any other page the
                    // code logs in again with the remembered PIN and then calls itself, so the
                    // recursion ends once the title matches or isRUIWeb fails.
                    if (webBrowser.LocationName.Contains("주소 리스트")
                        || webBrowser.LocationName.Contains("Address Lists"))
                    {
                        hTMLDoc2 = (mshtml.IHTMLDocument2)webBrowser.Document;
                        hTMLElementCollection = hTMLDoc2.all;
                        htmlWindow2 = hTMLDoc2.parentWindow;
                        // Runs the steps in order: open list 1, open the add page, choose the
                        // type, then fill and submit. Each failing step sets its own ErrorMsg.
                        if (GoAddressList(htmlWindow2, "1"))
                        {
                            if (AddAddressBook(htmlWindow2))
                            {
                                if (SelectReceiveType(htmlWindow2, addressType))
                                {
                                    if (SetAddressValue(htmlWindow2, addressType))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        ErrorMsg = "신규 수신인 설정 및 등록 실패";
                                    }
                                }
                                else
                                {
                                    ErrorMsg = "주소 종류 설정 실패";
                                }
                            }
                            else
                            {
                                ErrorMsg = "신규 수신인 등록 페이지 불러오기 실패";
                            }
                        }
                        else
                        {
                            ErrorMsg = "주소 리스트 불러오기 실패";
                        }
                    }
                    else
                    {
                        if (isRUIWeb(ipAddress, adminId, adminPw, abkPIN))
                        {
                            return AddNewAddress(ipAddress, adminId, adminPw);
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // 기기 1, 그룹 2, 개인 3
            public Boolean GoAddressList(mshtml.IHTMLWindow2 htmlwindow, string adrsNo)
            {
                try
                {
                    // adrsNo is inserted into the script call unchanged: "1" device, "2" group,
                    // "3" personal. The PIN check that follows uses the stored abkPIN, so a list
                    // that is protected by an unknown PIN fails here.
                    htmlwindow.execScript(string.Format("select_adrs({0})", adrsNo), "javascript");
                    WaitPageLoading(100);
                    if (!isPINPass(abkPIN))
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // 주소 등록 페이지로 이동
            public Boolean AddAddressBook(mshtml.IHTMLWindow2 htmlwindow)
            {
                try
                {
                    // Returns true whenever the script runs without throwing; whether the add page
                    // actually loaded is not checked.
                    htmlwindow.execScript("Go_NextPage(\"Add_adrs\")", "javascript");
                    WaitPageLoading(100);

                    return true;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // 주소 타입 설정
            public Boolean SelectReceiveType(mshtml.IHTMLWindow2 htmlwindow, string type)
            {
                try
                {
                    // Selects the option whose value is type in the form's Class drop-down, then
                    // submits that choice to load the matching entry form.
                    htmlwindow.execScript(string.Format("DropDownListSelect(document.FORM.Class, {0})", type), "javascript");
                    WaitPageLoading(100);
                    htmlwindow.execScript("Go_NextPage(document.FORM.Class)", "javascript");
                    WaitPageLoading(100);

                    return true;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // 주소 등록값 설정 요청
            public Boolean SetAddressValue(mshtml.IHTMLWindow2 htmlwindow, string type)
            {
                try
                {
                    // For type "7", the page reloads after TransitionFunc, so the collection is
                    // read again before the remaining fields are set.
                    hTMLElementCollection = htmlwindow.document.all;
                    // Every field must be found on the page, or nothing is submitted.
                    Boolean isSet = true;

                    if (type.Equals("2"))
                    {
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "ANAME", "value", addressName);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "AAD1", "value", emailAddress);
                    }
                    else if (type.Equals("7"))
                    {
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "ANAME", "value", addressName);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "select", "id", "APRTCL", "value", protocol);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "AAD1", "value", hostAddress);
                        // Runs after the protocol is chosen because the rest of the form depends
                        // on it; the fields filled afterward come from the reloaded document.
                        htmlwindow.execScript("javascript:TransitionFunc();", "javascript");
                        WaitPageLoading(100);
                    
                        hTMLElementCollection = webBrowser.Document.all;
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "APATH", "value", folderPath);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "AUSER", "value", userId);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "APWORD", "value", userPw);
                        isSet &= HTMLElementSetAttribute(hTMLElementCollection, "input", "id", "APWORD_RE", "value", userPw);
                        // OkClick runs even if a field was missing, but Submit below is reached
                        // only when every HTMLElementSetAttribute call found its element.
                        htmlwindow.execScript("JavaScript:OkClick()", "javascript");
                        WaitPageLoading(100);
                    }
                    if (!isSet)
                    {
                        return false;
                    }
                    htmlwindow.execScript("JavaScript:Submit()", "javascript");
                    WaitPageLoading(100);

                    return true;
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                    return false;
                }
            }

            // HTML 문서 값 설정
            public string HTMLElementGetAttributeValue(IHTMLElementCollection hTMLElements, string tagName, string AttributeName, string AttributeName_Value)
            {
                try
                {
                    // Returns the value attribute of the first element with tag tagName whose
                    // AttributeName equals AttributeName_Value, ignoring case. It returns an empty
                    // string when nothing matches or when an exception is logged.
                    foreach (dynamic element in hTMLElements.tags(tagName))
                    {
                        if (element.getAttribute(AttributeName, 0) != null)
                        {
                            var getValue = element.getAttribute(AttributeName, 0);
                            if (getValue.ToString().ToLower().Equals(AttributeName_Value.ToLower()))
                            {
                                return element.getAttribute("value", 0);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                }
                return string.Empty;
            }

            /// <summary>
            /// Sets AttributeValue on the first matching element, using the same case-insensitive
            /// match as above. For example, "input", "id", "AAD1" also matches id="aad1". It
            /// returns false when no element matches, which SetAddressValue uses to avoid
            /// submitting an incomplete form.
            /// </summary>
            public Boolean HTMLElementSetAttribute(IHTMLElementCollection hTMLElements, string tagName, string AttributeName, string AttributeName_Value, string AttributeValue, string AttributeValue_Value)
            {
                try
                {
                    foreach (dynamic element in hTMLElements.tags(tagName))
                    {
                        if (element.getAttribute(AttributeName, 0) != null)
                        {
                            var getValue = element.getAttribute(AttributeName, 0);
                            if (getValue.ToString().ToLower().Equals(AttributeName_Value.ToLower()))
                            {
                                element.setAttribute(AttributeValue, AttributeValue_Value, 0);
                                return true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                }
                return false;
            }

            // HTML 문서 버튼 Click
            public Boolean HTMLElementClick(IHTMLElementCollection hTMLElements, string tagName, string AttributeName, string AttributeName_Value)
            {
                try
                {
                    // Clicks the first matching element only; RUILogin ignores the result.
                    foreach (dynamic element in hTMLElements.tags(tagName))
                    {
                        if (element.getAttribute(AttributeName, 0) != null)
                        {
                            var getValue = element.getAttribute(AttributeName, 0);
                            if (getValue.ToString().ToLower().Equals(AttributeName_Value.ToLower()))
                            {
                                element.click();
                                return true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Log(string.Format("[{0}] {1}.{2}() - Exception : {3}",
                        productName, className, System.Reflection.MethodBase.GetCurrentMethod().Name, e.Message));
                }
                return false;
            }


            #endregion

            #region 윈도우핸들 찾기

            /// <summary>
            /// FindIE : URL 설정할 경우 맨 뒤에 '/'를 붙여주어야 한다.
            /// </summary>
            /// <param name="url">URL</param>
            /// <returns></returns>
            public static SHDocVw.IWebBrowserApp FindIE(string url)
            {
                // Throws UriFormatException for a malformed url. It returns the first shell window
                // whose non-empty location equals the target after Uri normalization, such as
                // letter case in scheme and host, or null if none matches.
                Uri target = new Uri(url);
                SHDocVw.ShellWindows shellWindows = new SHDocVw.ShellWindows();

                foreach (SHDocVw.IWebBrowserApp ie in shellWindows)
                {
                    if (!ie.LocationURL.Equals(""))
                    {
                        Uri ieUri = new Uri(ie.LocationURL);
                        if (ieUri.Equals(target))
                        {
                            return ie;
                        }
                    }
                }
                return null;
            }
        #endregion
    }
}
