/* Stand-in for the native dashboard library that AmsWrap imports. The real one renders the
 * dashboard and can't be had here. This one keeps the slots that both sides read and write,
 * counts the completion signals, and prints one line for every other call: its name and its
 * arguments. Built by fetion3ui.targets with gcc under the file name the imports use. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define SLOTS 8

static int ints[SLOTS];
static char *strings[SLOTS];
static int runOverCount;

int IM_SetInt(int index, int i)
{
    if (index >= 0 && index < SLOTS)
        ints[index] = i;
    return 0;
}

int IM_GetInt(int index)
{
    return index >= 0 && index < SLOTS ? ints[index] : 0;
}

/* len is the byte size the device's buffer needs; the whole string is kept. */
int IM_SetString(const char *p, int len, int index)
{
    (void)len;
    if (index < 0 || index >= SLOTS)
        return 0;
    free(strings[index]);
    strings[index] = p ? strdup(p) : NULL;
    return 0;
}

int IM_GetString(char *buf, int len, int index)
{
    const char *s = index >= 0 && index < SLOTS && strings[index] ? strings[index] : "";
    if (len <= 0)
        return 0;
    strncpy(buf, s, len - 1);
    buf[len - 1] = '\0';
    return (int)strlen(buf);
}

int IM_SetIOZero(void)
{
    int i;
    for (i = 0; i < SLOTS; i++)
    {
        ints[i] = 0;
        free(strings[i]);
        strings[i] = NULL;
    }
    return 0;
}

int IM_SetCSharpRunOver(void)
{
    return ++runOverCount;
}

static void say(const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vprintf(format, args);
    va_end(args);
    putchar('\n');
    fflush(stdout);
}

void RunAms(intptr_t hWnd, const char *rootpath) { say("RunAms(%ld, %s)", (long)hWnd, rootpath); }
void IM_AMSLoad(void) { say("IM_AMSLoad()"); }
void IM_AMSUnload(void) { say("IM_AMSUnload()"); }
void IM_AMSShow(void) { say("IM_AMSShow()"); }
void IM_AMSHide(void) { say("IM_AMSHide()"); }
void IM_AMSNotifyCallExit(void) { say("IM_AMSNotifyCallExit()"); }
void IM_AMSNotifyLogonStatus(int eLogonStep, int nErrCode, const char *bufErrString) { say("IM_AMSNotifyLogonStatus(%d, %d, %s)", eLogonStep, nErrCode, bufErrString); }
void IM_AMSNotifyGetStatusInfo(void) { say("IM_AMSNotifyGetStatusInfo()"); }
void IM_AMSNotifyGetUserIcon(void) { say("IM_AMSNotifyGetUserIcon()"); }
void IM_AMSNotifyGetUserNick(void) { say("IM_AMSNotifyGetUserNick()"); }
void IM_AMSNotifyGetUserPresence(void) { say("IM_AMSNotifyGetUserPresence()"); }
void IM_AMSNotifyGetUserBrief(void) { say("IM_AMSNotifyGetUserBrief()"); }
void IM_AMSNotifyGetUserLogonStatus(int aStatus) { say("IM_AMSNotifyGetUserLogonStatus(%d)", aStatus); }
void IM_AMSNotifySetUserStatusInfo(int aStatus, const char *info) { say("IM_AMSNotifySetUserStatusInfo(%d, %s)", aStatus, info); }
void IM_AMSNotifyGetChatInfo(void) { say("IM_AMSNotifyGetChatInfo()"); }
void IM_AMSNotifyGetLocalContactInfo(void) { say("IM_AMSNotifyGetLocalContactInfo()"); }
void IM_NotifyGPRSConnected(void) { say("IM_NotifyGPRSConnected()"); }
void IM_AMSNotifyLogout(int logoutSucceed, const char *logoutInfo) { say("IM_AMSNotifyLogout(%d, %s)", logoutSucceed, logoutInfo); }
void IM_AMSNotifyDisconnect(const char *info) { say("IM_AMSNotifyDisconnect(%s)", info); }
void IM_AMSNotifyDisconnectOperate(const char *info) { say("IM_AMSNotifyDisconnectOperate(%s)", info); }
void IM_AMSNotifySetInfo(void) { say("IM_AMSNotifySetInfo()"); }
void IM_AMSOpenSetStyle(const char *backGroundPath) { say("IM_AMSOpenSetStyle(%s)", backGroundPath); }
void IM_AMSOpenSetDCD(void) { say("IM_AMSOpenSetDCD()"); }
void IM_AMSNotifyNewMessage(const char *info) { say("IM_AMSNotifyNewMessage(%s)", info); }
void IM_AMSNotifyUpdateVersion(const char *info, int curVersionCanUse) { say("IM_AMSNotifyUpdateVersion(%s, %d)", info, curVersionCanUse); }
void IM_AMSOpenBrowserToSelectUserIcon(void) { say("IM_AMSOpenBrowserToSelectUserIcon()"); }
void IM_AMSOpenBrowserToSelectBackGround(void) { say("IM_AMSOpenBrowserToSelectBackGround()"); }
void IM_AMSNotifyConfigUpdateUrl(const char *configUpdateUrl) { say("IM_AMSNotifyConfigUpdateUrl(%s)", configUpdateUrl); }
void IM_AMSNotifySSIC(const char *SSICODE) { say("IM_AMSNotifySSIC(%s)", SSICODE); }
void IM_AMSMINIMIZE(void) { say("IM_AMSMINIMIZE()"); }
