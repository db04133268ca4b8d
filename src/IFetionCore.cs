using System;

namespace Imps.Client.Mobile.CoreInterface
{
    /// <summary>
    /// The client core that FetionCoreInterface forwards the dashboard's queries to. The client
    /// that uses this library implements it and hands it in.
    /// </summary>
    public interface IFetionCore
    {
        void AMSCallExitInfoImpl();
        String AMSGetUserIconImpl();
        String AMSGetUserNickImpl();
        TAMSPresence AMSGetUserPresenceImpl();
        String AMSGetUserBriefImpl();
        int AMSGetUserLoginStatusImpl();
        TAMSIndexInfo AMSGetIndexInfoImpl();
        TAMSChatInfo AMSGetChatInfoImpl();
        String AmsGetOwnerFetionId();
        bool AmsIsAutoLogin();
        void AMSUserActionHandle(int id, string intro);
        String AMSGetFetionAboutInfo();
        int AmsGetIsQuickFriendOpenImpl();
        void AMSShowFinish_CallBack();
    }
}
