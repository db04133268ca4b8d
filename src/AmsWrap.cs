/*
 * Bridges a native dashboard library and the managed client core. The constructor starts the
 * dashboard with this message window's handle, so the dashboard can send requests to it as window
 * messages. WndProc answers each request by asking FetionCoreInterface for data. It then writes
 * the answer into numbered integer or string slots through the native setters, lets the base
 * window process the message, and signals completion with IM_SetCSharpRunOver. The public native
 * imports let other code push notifications to the dashboard directly, without going through this
 * window.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using Imps.Client.Mobile.Utility;

namespace Imps.Client.Mobile.CoreInterface
{
    /// <summary>
    /// A message-only window whose handle is given to the native dashboard; all incoming dashboard
    /// requests arrive through its WndProc.
    /// </summary>
    public class AmsWrap : MessageWindow
    {
        /// <summary>
        /// Private because only the constructor calls it, passing this window's handle and the
        /// dashboard's root folder.
        /// </summary>
        [DllImport("fetion3ui.dll")]
        extern static void RunAms(IntPtr hWnd, String rootpath);

        #region 静态函数声明
        
        /// <summary>
        /// These public imports are called by other code to notify or control the dashboard; they
        /// do not pass through WndProc.
        /// </summary>
        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSLoad();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSUnload();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSShow();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSHide();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyCallExit();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyLogonStatus(int eLogonStep, int nErrCode, String bufErrString);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetStatusInfo();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetUserIcon();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetUserNick();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetUserPresence();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetUserBrief();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetUserLogonStatus(int aStatus);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifySetUserStatusInfo(int aStatus, String info);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetChatInfo();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyGetLocalContactInfo(); 

        [DllImport("fetion3ui.dll")]
        private extern static void IM_NotifyGPRSConnected();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyLogout(int logoutSucceed, String logoutInfo);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyDisconnect(String info);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyDisconnectOperate(String info);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifySetInfo();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSOpenSetStyle(String backGroundPath);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSOpenSetDCD();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyNewMessage(String info);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyUpdateVersion(String info, bool curVersionCanUse); 

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSOpenBrowserToSelectUserIcon();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSOpenBrowserToSelectBackGround();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifyConfigUpdateUrl(String configUpdateUrl);

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSNotifySSIC(String SSICODE);

        /// <summary>
        /// The IM_Get and IM_Set functions read and write the indexed exchange slots that WndProc
        /// fills in answer to each request.
        /// </summary>
        [DllImport("fetion3ui.dll")]
        private extern static int IM_GetInt(int index);

        [DllImport("fetion3ui.dll")]
        private extern static int IM_GetString(StringBuilder p, int len, int index);

        [DllImport("fetion3ui.dll")]
        private extern static int IM_SetInt(int index, int i);

        [DllImport("fetion3ui.dll")]
        private extern static int IM_SetString(string p, int len, int index);

        [DllImport("fetion3ui.dll")]
        private extern static int IM_SetIOZero();

        [DllImport("fetion3ui.dll")]
        public extern static void IM_AMSMINIMIZE();

        /// <summary>
        /// Tells the native side that managed handling of the current message is done; WndProc
        /// calls it after base processing on every path.
        /// </summary>
        [DllImport("fetion3ui.dll")]
        private extern static int IM_SetCSharpRunOver();

        private const int ELogon_LOGIN_LOADING = 0;
        #endregion 

        #region 消息
        /// <summary>
        /// With WM_USER defined as 0x0800 (2048), the request codes below run from 2049 to 2067.
        /// </summary>
        private const int WM_USER = 0x0800;
        private const int MYWM_CALLWRAP = 3000 + WM_USER;
        private const int WPARAM_GET_BUDDY_INFO     = 100;
        private const int WPARAM_GET_BUDDY_NICKNAME = 101;
        private const int NUM_IM_AMSCallExitInfoImpl = WM_USER + 1;
        private const int NUM_IM_AMSGetStatusInfoImpl = WM_USER + 2;
        private const int NUM_IM_AMSGetUserIconImpl = WM_USER + 3;
        private const int NUM_IM_AMSGetUserNickImpl = WM_USER + 4;
        private const int NUM_IM_AMSGetUserPresenceImpl = WM_USER + 5;
        private const int NUM_IM_AMSGetUserBriefImpl = WM_USER + 6;
        private const int NUM_IM_AMSGetUserLogonStatusImpl = WM_USER + 7;
        private const int NUM_IM_AMSGetIndexInfoImpl = WM_USER + 8;
        private const int NUM_IM_AMSUserActionHandleImpl = WM_USER + 9;
        private const int NUM_IM_AMSGetChatInfoImpl = WM_USER + 10;
        private const int NUM_IM_AMSGetLocalContactInfoImpl  = WM_USER + 11;        
        private const int NUM_IM_AMSGetFetionSIDImplOut = WM_USER + 12;
        private const int NUM_IM_AMSGetFetionIsAutoLogonImpl = WM_USER + 13;
        private const int NUM_IM_AMSCheckUserNickImpl = WM_USER + 14;
        private const int NUM_IM_AMSGetSetInfoImpl = WM_USER + 15; 
        private const int NUM_IM_AMSGetBackGroundImageImplOut = WM_USER + 16; 
        private const int NUM_IM_AMSGetAboutInfoImpl = WM_USER + 17; 
        private const int NUM_IM_AmsGetIsQuickFriendOpenImpl = WM_USER + 18;
        private const int NUM_IM_AMSShowFinish_CallBack = WM_USER + 19;
  
        #endregion

        private FetionCoreInterface _fetionCoreInterface;
        /// <summary>
        /// The dashboard is started only when the app configuration enables it; otherwise the
        /// window exists but receives no dashboard requests.
        /// </summary>
        public AmsWrap(FetionCoreInterface coreinterface)
        {
            _fetionCoreInterface = coreinterface;
            if (ToolsUtility._AppConfig.IsShowAms)
            {
                // The root path is the application path with an "ams\" subfolder appended, so
                // ApplicationPath2 is expected to end with a separator.
                RunAms(Hwnd, ToolsUtility.ApplicationPath2 + @"ams\");
                IsAmsShow = true;
            }
        }

        /// <summary>
        /// Starts as false; the constructor sets it once it has started the dashboard.
        /// </summary>
        private static bool isAmsShow = false;
        /// <summary>
        /// Static, so the flag is shared by every AmsWrap instance, and any caller may change it
        /// through the public setter.
        /// </summary>
        public static bool IsAmsShow
        {
            get { return AmsWrap.isAmsShow; }
            set { AmsWrap.isAmsShow = value; }
        }

       

        /// <summary>
        /// Unknown message codes fall to the default case, but they still reach base.WndProc and
        /// IM_SetCSharpRunOver like handled ones.
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
        {
            switch (m.Msg)
            {
                case NUM_IM_AMSCallExitInfoImpl:
                    _fetionCoreInterface.AMSCallExitInfoImpl();
                    break;
                case NUM_IM_AMSGetStatusInfoImpl:
                    
                    // String lengths are passed as two units per character plus two; "Fetion 3.0"
                    // has 10 characters, giving 22.
                    IM_SetString("Fetion 3.0", "Fetion 3.0".Length * 2 + 2, 0);
                    IM_SetInt(0, 0x00000003);
                    IM_SetInt(1, 0x00000003);
                    break;
                case NUM_IM_AMSGetUserIconImpl:
                    String usericon = _fetionCoreInterface.AMSGetUserIconImpl();
                    // The core must return a non-null icon path here, because Length is read
                    // before the call.
                    IM_SetString(usericon, usericon.Length * 2 + 2, 0);
                    break;
                case NUM_IM_AMSGetUserNickImpl:
                    String nick = _fetionCoreInterface.AMSGetUserNickImpl();
                    // No string slot is written when the nick is empty, so slot 0 keeps whatever
                    // it held before.
                    if(nick != String.Empty && nick != null)
                        IM_SetString(nick, nick.Length * 2 + 2, 0);
                    break;
                case NUM_IM_AMSGetUserPresenceImpl:
                    // Icon file name goes to string slot 0 and status text to slot 1; both fields
                    // must be non-null.
                    TAMSPresence amsPresence = _fetionCoreInterface.AMSGetUserPresenceImpl();
                    IM_SetString(amsPresence.iconFileName, amsPresence.iconFileName.Length * 2 + 2, 0);
                    IM_SetString(amsPresence.status, amsPresence.status.Length * 2 + 2, 1);
                    break;
                case NUM_IM_AMSGetUserBriefImpl:
                    String nameandmobile = _fetionCoreInterface.AMSGetUserBriefImpl();
                    IM_SetString(nameandmobile, nameandmobile.Length * 2 + 2, 0);
                    break;
                case NUM_IM_AMSGetUserLogonStatusImpl:
                    // Slot 2 carries the login status returned by the core.
                    IM_SetInt(2, _fetionCoreInterface.AMSGetUserLoginStatusImpl());
                    break;
                case NUM_IM_AMSGetIndexInfoImpl:
                    // Fixed intro text with a length argument of WPARAM_GET_BUDDY_INFO (100)
                    // instead of a computed size, followed by integer slot 0 set to 0.
                    IM_SetString("首页介绍", WPARAM_GET_BUDDY_INFO, 0);
                    IM_SetInt(0, 0);  
                    break;
                case NUM_IM_AMSUserActionHandleImpl:
                    // The 512-character buffer and the 512 passed to IM_GetString bound how much
                    // action text is read.
                    StringBuilder intro = new StringBuilder(512); 
                    // The action id and text are read from the slots before completion is
                    // signalled, while the native side still holds them.
                    int actionID = IM_GetInt(0);
                    IM_GetString(intro, 512, 0);
                    // Base processing and IM_SetCSharpRunOver run before the core handles the
                    // action, releasing the native caller first; the return skips the shared tail
                    // so neither runs twice.
                    base.WndProc(ref m);
                    IM_SetCSharpRunOver();
                    _fetionCoreInterface.AMSUserActionHandle(actionID, intro.ToString());
                    return;
                case NUM_IM_AMSGetChatInfoImpl:
                    {
                        TAMSChatInfo amsChatInfo = _fetionCoreInterface.AMSGetChatInfoImpl();
                        // Fixed intro text goes to string slot 0, and the counters fill integer
                        // slots 0 to 4; slots 2 and 3 both receive fetionchatcount.
                        IM_SetString("聊天功能可以迅速在面板上查看到当前的聊天状态和最近的联系人状态，也是快速发起聊天的入口。", WPARAM_GET_BUDDY_INFO, 0);
                        IM_SetInt(0, amsChatInfo.fetiononlinecontactcount);
                        IM_SetInt(1, amsChatInfo.fetioncontactcount);
                        
                        IM_SetInt(2, amsChatInfo.fetionchatcount);
                        IM_SetInt(3, amsChatInfo.fetionchatcount);
                        IM_SetInt(4, amsChatInfo.unreadfetionmessagecount);
                        
                    }
                    break;
                case NUM_IM_AMSGetLocalContactInfoImpl:
                    {
                        // Uses the core's index info; integer slots 0 and 1 both receive
                        // smschatingcount, then unread SMS and missed calls follow.
                        TAMSIndexInfo amsIndexInfo = _fetionCoreInterface.AMSGetIndexInfoImpl();
                        IM_SetString("我的手机功能可以管理您的手机通讯录，将手机联系人和飞信联系人连接到一起，使您和好友之间能够更方便快捷的联系。", WPARAM_GET_BUDDY_INFO, 0);
                        
                        IM_SetInt(0, amsIndexInfo.smschatingcount);
                        IM_SetInt(1, amsIndexInfo.smschatingcount);
                        IM_SetInt(2, amsIndexInfo.unreadsmscount);
                        IM_SetInt(3, amsIndexInfo.missingcallcount);
                        
                    }
                    break;
                case NUM_IM_AMSGetFetionSIDImplOut:
                    {
                        String fetionsid = _fetionCoreInterface.GetOwnerFetionId();
                        IM_SetString(fetionsid, fetionsid.Length * 2 + 2, 0);
                    }
                    break;
                case NUM_IM_AMSGetFetionIsAutoLogonImpl:
                    {
                        // The boolean is sent as 1 or 0 in integer slot 0.
                        if (_fetionCoreInterface.IsAutoLogin())
                        {
                            IM_SetInt(0, 1);
                        }
                        else
                            IM_SetInt(0, 0);
                    }
                    break;
                case NUM_IM_AMSCheckUserNickImpl:
                    {
                            // Always answers 1 without consulting the core.
                            IM_SetInt(0, 1);
                    }
                    break;
                case  NUM_IM_AMSGetSetInfoImpl:
                    {
                        // Starts as null, and C# string += treats null as empty, so the else
                        // branch builds the text from the four getString results alone.
                        String info = null;
                        if (ToolsUtility.MyFetionConfigure == null)
                        {
                            // With no configuration loaded, the fixed four-character answer "1000"
                            // is sent.
                            info = "1000";
                        }
                        else
                        {
                            // Order is fixed: auto-login, online prompt, message sound, message
                            // shake.
                            info += SipcCodeDefine.getString(ToolsUtility.MyFetionConfigure.IsAutoLogin);
                            info += SipcCodeDefine.getString(ToolsUtility.MyFetionConfigure.OnlinePrompt);
                            info += SipcCodeDefine.getString(ToolsUtility.MyFetionConfigure.MsgSound);
                            info += SipcCodeDefine.getString(ToolsUtility.MyFetionConfigure.MsgShake);
                        }
                        // Unlike the other string answers, the length passed here is the plain
                        // character count, e.g. 4 for "1000".
                        IM_SetString(info, info.Length, 0);
                    }
                    break;
                case  NUM_IM_AMSGetBackGroundImageImplOut:
                    {
                        // Falls back to the default background when either the configuration or
                        // its background path is missing.
                        if (ToolsUtility.MyFetionConfigure == null || ToolsUtility.MyFetionConfigure.BackPicPath == null)
                        {
                            IM_SetString(ToolsUtility.DefaultBackgroundImageFileName, ToolsUtility.DefaultBackgroundImageFileName.Length + 2, 0);
                        }
                        else
                            IM_SetString(ToolsUtility.MyFetionConfigure.BackPicPath, ToolsUtility.MyFetionConfigure.BackPicPath.Length + 2, 0);
                    }
                    break;
                case NUM_IM_AMSGetAboutInfoImpl:
                    {
                        String info = _fetionCoreInterface.AMSGetFetionAboutInfo();
                        // Here the length is the character count plus one.
                        IM_SetString(info, info.Length + 1, 0);
                    }
                    break;
                case NUM_IM_AmsGetIsQuickFriendOpenImpl:
                    {
                        // The core's int answer is passed through unchanged in integer slot 0.
                        IM_SetInt(0, _fetionCoreInterface.AmsGetIsQuickFriendOpenImpl());
                    }
                    break; 
                case NUM_IM_AMSShowFinish_CallBack:
                    {
                        // Only forwards the notification; nothing is written to the slots.
                        _fetionCoreInterface.AMSShowFinish_CallBack();
                    }
                    break;                   
              default:
                    break;
            }            
            base.WndProc(ref m);
            IM_SetCSharpRunOver();
        }
    }
}
