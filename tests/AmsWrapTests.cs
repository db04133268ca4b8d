/*
 * Checks the dashboard bridge end to end: a TestCore records what it is asked and returns preset
 * values, the test sends a query number to AmsWrap's window, and then it reads the answer from the
 * native library's indexed slots. The constructor resets the shared static settings and clears the
 * slots before each test, so no answer is left over from an earlier test. Query numbers map to
 * slots only as these assertions state. IM_SetCSharpRunOver returns a running count, and tests
 * compare it against a baseline to count completion signals.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.WindowsCE.Forms;
using Imps.Client.Mobile.CoreInterface;
using Imps.Client.Mobile.Utility;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plays the client (a core handed to FetionCoreInterface, handed to AmsWrap) and the
    /// dashboard (queries sent to the window, answers read from the dashboard library's slots).
    /// The slots and ToolsUtility are static, so the tests of this one class run one at a time.
    /// </summary>
    public class AmsWrapTests
    {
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
        [DllImport("fetion3ui.dll")]
        static extern int IM_SetCSharpRunOver();

        /// <summary>
        /// Each getter returns a public field the test presets. Two counters record exit and
        /// show-finished calls, and the action handler stores its inputs.
        /// </summary>
        class TestCore : IFetionCore
        {
            public String icon, nick, brief, ownerId, about;
            public TAMSPresence presence;
            public TAMSIndexInfo index;
            public TAMSChatInfo chat;
            public int status, quickFriend, exits, showFinishes, actionId, signalsAtAction;
            public bool autoLogin;
            public string actionText;

            public void AMSCallExitInfoImpl() { exits++; }
            public String AMSGetUserIconImpl() { return icon; }
            public String AMSGetUserNickImpl() { return nick; }
            public TAMSPresence AMSGetUserPresenceImpl() { return presence; }
            public String AMSGetUserBriefImpl() { return brief; }
            public int AMSGetUserLoginStatusImpl() { return status; }
            public TAMSIndexInfo AMSGetIndexInfoImpl() { return index; }
            public TAMSChatInfo AMSGetChatInfoImpl() { return chat; }
            public String AmsGetOwnerFetionId() { return ownerId; }
            public bool AmsIsAutoLogin() { return autoLogin; }
            public void AMSUserActionHandle(int id, string intro)
            {
                actionId = id;
                actionText = intro;
                // Calling the signal function here captures the count at the moment the core runs,
                // which shows whether the wrapper signalled before or after calling the core.
                signalsAtAction = IM_SetCSharpRunOver();
            }
            public String AMSGetFetionAboutInfo() { return about; }
            public int AmsGetIsQuickFriendOpenImpl() { return quickFriend; }
            public void AMSShowFinish_CallBack() { showFinishes++; }
        }

        private readonly TestCore core = new TestCore();
        private readonly AmsWrap wrap;

        public AmsWrapTests()
        {
            // The dashboard setting is turned off before building the wrapper, so tests other than
            // the first don't depend on it being opened.
            ToolsUtility._AppConfig.IsShowAms = false;
            // With no user settings, the settings queries must fall back to defaults.
            ToolsUtility.MyFetionConfigure = null;
            IM_SetIOZero();
            wrap = new AmsWrap(new FetionCoreInterface(core));
        }

        /// <summary>
        /// Delivers the query synchronously; once it returns, the answer is already in the slots.
        /// </summary>
        private void Send(int msg)
        {
            Message m = Message.Create(wrap.Hwnd, msg, IntPtr.Zero, IntPtr.Zero);
            MessageWindow.SendMessage(ref m);
        }

        private static string Str(int index)
        {
            // The capacity and the len argument match, so strings up to the buffer size can be
            // read back.
            StringBuilder text = new StringBuilder(512);
            IM_GetString(text, 512, index);
            return text.ToString();
        }

        [Fact]
        public void OpensTheDashboardOnlyWhenTheSettingAllows()
        {
            ToolsUtility._AppConfig.IsShowAms = true;
            // The flag is static and stays set from earlier runs, so it is reset before each
            // check.
            AmsWrap.IsAmsShow = false;
            new AmsWrap(new FetionCoreInterface(core));
            Assert.True(AmsWrap.IsAmsShow);

            ToolsUtility._AppConfig.IsShowAms = false;
            AmsWrap.IsAmsShow = false;
            new AmsWrap(new FetionCoreInterface(core));
            Assert.False(AmsWrap.IsAmsShow);
        }

        [Fact]
        public void AnswersTheProfileQueries()
        {
            core.icon = "me.png";
            Send(0x803);
            Assert.Equal("me.png", Str(0));

            core.nick = "Bob";
            Send(0x804);
            // Neither an empty nick nor a null nick may overwrite the slot. After "Bob", "" and
            // null, slot 0 must still hold "Bob".
            core.nick = "";
            Send(0x804);
            core.nick = null;
            Send(0x804);
            Assert.Equal("Bob", Str(0));

            core.presence.iconFileName = "away.png";
            core.presence.status = "Away";
            Send(0x805);
            Assert.Equal("away.png", Str(0));
            Assert.Equal("Away", Str(1));

            core.brief = "Bob 555";
            Send(0x806);
            Assert.Equal("Bob 555", Str(0));

            // The login status is answered in int slot 2, not slot 0.
            core.status = 5;
            Send(0x807);
            Assert.Equal(5, IM_GetInt(2));

            core.ownerId = "987";
            Send(0x80C);
            Assert.Equal("987", Str(0));

            core.autoLogin = true;
            Send(0x80D);
            Assert.Equal(1, IM_GetInt(0));
            core.autoLogin = false;
            Send(0x80D);
            Assert.Equal(0, IM_GetInt(0));

            // No core field feeds this query, yet it must answer 1.
            Send(0x80E);
            Assert.Equal(1, IM_GetInt(0));
        }

        [Fact]
        public void AnswersThePanelQueries()
        {
            Send(0x802);
            Assert.NotEmpty(Str(0));
            Assert.Equal(3, IM_GetInt(0));
            Assert.Equal(3, IM_GetInt(1));

            // A 9 is preset in slot 0, so the zero expected after 0x808 shows the handler wrote
            // that slot.
            IM_SetInt(0, 9);
            Send(0x808);
            Assert.NotEmpty(Str(0));
            Assert.Equal(0, IM_GetInt(0));

            core.chat.fetiononlinecontactcount = 1;
            core.chat.fetioncontactcount = 2;
            core.chat.fetionchatcount = 3;
            core.chat.unreadfetionmessagecount = 4;
            Send(0x80A);
            Assert.NotEmpty(Str(0));
            // The chat count appears twice, in slots 2 and 3: counts 1, 2, 3, 4 give 1, 2, 3, 3,
            // 4.
            Assert.Equal(new[] { 1, 2, 3, 3, 4 }, new[] { IM_GetInt(0), IM_GetInt(1), IM_GetInt(2), IM_GetInt(3), IM_GetInt(4) });

            // The slots are cleared so values left by 0x80A can't satisfy the next assertions.
            IM_SetIOZero();
            core.index.smschatingcount = 5;
            core.index.unreadsmscount = 6;
            core.index.missingcallcount = 7;
            Send(0x80B);
            Assert.NotEmpty(Str(0));
            // Here the first count is the one repeated: 5, 6, 7 give 5, 5, 6, 7.
            Assert.Equal(new[] { 5, 5, 6, 7 }, new[] { IM_GetInt(0), IM_GetInt(1), IM_GetInt(2), IM_GetInt(3) });
        }

        [Fact]
        public void AnswersTheSettingsQueries()
        {
            Send(0x80F);
            // With no user settings, the flags answer is "1000" and the background is the default
            // file.
            Assert.Equal("1000", Str(0));
            Send(0x810);
            Assert.Equal(ToolsUtility.DefaultBackgroundImageFileName, Str(0));

            FetionConfigure configure = new FetionConfigure();
            configure.OnlinePrompt = true;
            configure.MsgSound = true;
            ToolsUtility.MyFetionConfigure = configure;
            Send(0x80F);
            // The flags come in the order auto-login, online prompt, sound, shake, each as
            // SipcCodeDefine's "1" or "0". Only prompt and sound are set, giving "0110".
            Assert.Equal("0110", Str(0));
            Send(0x810);
            // A settings object with no background picture still answers with the default file
            // name.
            Assert.Equal(ToolsUtility.DefaultBackgroundImageFileName, Str(0));

            configure.BackPicPath = "beach.jpg";
            Send(0x810);
            Assert.Equal("beach.jpg", Str(0));
        }

        [Fact]
        public void AnswersTheAboutTextAndQuickFriendFlag()
        {
            core.about = "About text";
            core.quickFriend = 4;
            Send(0x811);
            Assert.Equal("About text", Str(0));
            Send(0x812);
            Assert.Equal(4, IM_GetInt(0));
        }

        [Fact]
        public void HandsTheUserActionToTheCoreAfterReleasingTheDashboard()
        {
            IM_SetInt(0, 42);
            IM_SetString("open chat", 20, 0);
            // Reading the count costs a call of its own, so the baseline is the value that call
            // returns.
            int before = IM_SetCSharpRunOver();
            Send(0x809);
            Assert.Equal(42, core.actionId);
            Assert.Equal("open chat", core.actionText);
            // The one completion signal comes before the core is called.
            Assert.Equal(before + 2, core.signalsAtAction);
            Assert.Equal(before + 3, IM_SetCSharpRunOver());
        }

        [Fact]
        public void PassesExitAndShowFinishedToTheCoreWithOneSignalEach()
        {
            int before = IM_SetCSharpRunOver();
            Send(0x801);
            Send(0x813);
            Assert.Equal(1, core.exits);
            Assert.Equal(1, core.showFinishes);
            // Two messages add one signal each, and this read adds the third.
            Assert.Equal(before + 3, IM_SetCSharpRunOver());
        }

        [Fact]
        public void EveryClientNotificationReachesTheDashboardLibrary()
        {
            foreach (MethodInfo method in typeof(AmsWrap).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (!method.Name.StartsWith("IM_AMS"))
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++)
                    args[i] = parameters[i].ParameterType == typeof(String) ? "" : Activator.CreateInstance(parameters[i].ParameterType);
                method.Invoke(null, args);
            }
        }
    }
}
