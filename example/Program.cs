/*
 * Drives the dashboard library from a console. It wraps a sample core in FetionCoreInterface and
 * AmsWrap, sends every query message from 0x801 to 0x813 to the wrapper's window, and prints what
 * the library's shared slots hold afterward. The slots belong to the library and not to any one
 * message, so each query clears them first; the printed line then shows only that query's answers.
 * After the loop, three of AmsWrap's static notifications are called directly.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using Imps.Client.Mobile.CoreInterface;

namespace Example
{
    /// <summary>
    /// The library's caller: a client core with sample values. The program also plays the
    /// dashboard, sending each query to the window and printing what it reads back.
    /// </summary>
    class SampleCore : IFetionCore
    {
        public void AMSCallExitInfoImpl() { Console.WriteLine("core: exit"); }
        public String AMSGetUserIconImpl() { return "icons/user.png"; }
        public String AMSGetUserNickImpl() { return "Alice"; }
        public TAMSPresence AMSGetUserPresenceImpl()
        {
            TAMSPresence presence = new TAMSPresence();
            presence.iconFileName = "online.png";
            presence.status = "Online";
            return presence;
        }
        public String AMSGetUserBriefImpl() { return "Alice 13800000000"; }
        public int AMSGetUserLoginStatusImpl() { return 3; }
        public TAMSIndexInfo AMSGetIndexInfoImpl()
        {
            TAMSIndexInfo index = new TAMSIndexInfo();
            index.smschatingcount = 2;
            index.unreadsmscount = 5;
            index.missingcallcount = 1;
            return index;
        }
        public TAMSChatInfo AMSGetChatInfoImpl()
        {
            TAMSChatInfo chat = new TAMSChatInfo();
            chat.fetiononlinecontactcount = 7;
            chat.fetioncontactcount = 12;
            chat.fetionchatcount = 4;
            chat.unreadfetionmessagecount = 9;
            return chat;
        }
        public String AmsGetOwnerFetionId() { return "123456789"; }
        public bool AmsIsAutoLogin() { return true; }
        /// <summary>
        /// Prints the id and text it receives, so the 0x809 output shows whether the inputs set in
        /// Main arrived.
        /// </summary>
        public void AMSUserActionHandle(int id, string intro) { Console.WriteLine("core: action " + id + " " + intro); }
        public String AMSGetFetionAboutInfo() { return "Messaging client 3.0"; }
        public int AmsGetIsQuickFriendOpenImpl() { return 1; }
        public void AMSShowFinish_CallBack() { Console.WriteLine("core: show finished"); }
    }

    class Program
    {
        /// <summary>
        /// Each slot is addressed by an index: IM_Set* writes an int or a string into a slot,
        /// IM_Get* reads one back, and IM_SetIOZero is called to clear them all.
        /// </summary>
        [DllImport("fetion3ui.dll")]
        static extern int IM_GetInt(int index);
        [DllImport("fetion3ui.dll")]
        static extern int IM_GetString(StringBuilder p, int len, int index);
        [DllImport("fetion3ui.dll")]
        static extern int IM_SetInt(int index, int i);
        [DllImport("fetion3ui.dll")]
        static extern int IM_SetString(string p, int len, int index);
        [DllImport("fetion3ui.dll")]
        static extern int IM_SetIOZero();

        static void Main()
        {
            // Messages reach this wrapper only through the handle it exposes as Hwnd.
            AmsWrap wrap = new AmsWrap(new FetionCoreInterface(new SampleCore()));
            // The range is inclusive, so nineteen messages are sent.
            for (int msg = 0x801; msg <= 0x813; msg++)
            {
                IM_SetIOZero();
                // 0x809 takes input: an id in int slot 0 and a text in string slot 0. They are
                // written after the clear, or IM_SetIOZero would wipe them before the handler
                // reads them.
                if (msg == 0x809)
                {
                    IM_SetInt(0, 42);
                    IM_SetString("open chat", 20, 0);
                }
                // Both parameters are zero; the query is carried only by the message number.
                Message m = Message.Create(wrap.Hwnd, msg, IntPtr.Zero, IntPtr.Zero);
                MessageWindow.SendMessage(ref m);
                // X3 prints the number as three hex digits, e.g. 0x80A gives the prefix "0x80A:".
                StringBuilder line = new StringBuilder(String.Format("0x{0:X3}:", msg));
                // Slots 0 to 7 are scanned. A string slot is printed only when non-empty and an
                // int slot only when non-zero, so an answer of 0 or "" leaves no trace on the
                // line.
                for (int i = 0; i < 8; i++)
                {
                    StringBuilder text = new StringBuilder(512);
                    IM_GetString(text, 512, i);
                    if (text.Length > 0)
                        line.AppendFormat(" s{0}=\"{1}\"", i, text);
                    if (IM_GetInt(i) != 0)
                        line.AppendFormat(" i{0}={1}", i, IM_GetInt(i));
                }
                Console.WriteLine(line);
            }
            // These are static calls, not messages, so they bypass the window loop above.
            AmsWrap.IM_AMSShow();
            AmsWrap.IM_AMSNotifyNewMessage("Bob: hello");
            AmsWrap.IM_AMSNotifyLogonStatus(1, 0, "");
        }
    }
}
