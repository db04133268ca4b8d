/*
 * Forwards each dashboard request from AmsWrap to an IFetionCore implementation supplied at
 * construction. Each method makes exactly one call and returns the core's result unchanged, adding
 * no checks, caching or conversion. Null or empty values therefore reach AmsWrap exactly as the
 * core produced them.
 */
using System;
using Imps.Client.Mobile.Utility;
using System.Windows.Forms;

namespace Imps.Client.Mobile.CoreInterface
{
    public class FetionCoreInterface
    {
        /// <summary>
        /// Public and set only by the constructor here; every method dereferences it, so a null
        /// core fails on first use.
        /// </summary>
        public IFetionCore _IfetionCore;

        public FetionCoreInterface(IFetionCore ifetionCore)
        {
            _IfetionCore = ifetionCore;
        }

        public void AMSCallExitInfoImpl()
        {
            _IfetionCore.AMSCallExitInfoImpl();   
        }

        public String AMSGetUserIconImpl()
        {
            return _IfetionCore.AMSGetUserIconImpl();
        }

        public String AMSGetUserNickImpl()
        {
            return _IfetionCore.AMSGetUserNickImpl();
        }

        public TAMSPresence AMSGetUserPresenceImpl()
        {
            return _IfetionCore.AMSGetUserPresenceImpl();
        }


        public String AMSGetUserBriefImpl()
        {
            return _IfetionCore.AMSGetUserBriefImpl();
        }

        public int AMSGetUserLoginStatusImpl()
        {
            return _IfetionCore.AMSGetUserLoginStatusImpl();
        }

        public TAMSIndexInfo AMSGetIndexInfoImpl()
        {
            return _IfetionCore.AMSGetIndexInfoImpl();
        }

        public TAMSChatInfo AMSGetChatInfoImpl()
        {
            return _IfetionCore.AMSGetChatInfoImpl();
        }

        /// <summary>
        /// Forwards to the core's AmsGetOwnerFetionId, whose name differs from this wrapper's.
        /// </summary>
        public String GetOwnerFetionId()
        {
            return _IfetionCore.AmsGetOwnerFetionId();
        }

        /// <summary>
        /// Forwards to AmsIsAutoLogin; AmsWrap turns the result into 1 or 0.
        /// </summary>
        public bool IsAutoLogin()
        {
            return _IfetionCore.AmsIsAutoLogin();
        }

        /// <summary>
        /// Called by AmsWrap after the native side has been told managed handling is over.
        /// </summary>
        public void AMSUserActionHandle(int id, string intro)
        {
            _IfetionCore.AMSUserActionHandle(id, intro);
        }
        public String AMSGetFetionAboutInfo()
        {
            return _IfetionCore.AMSGetFetionAboutInfo();
        }
        public int AmsGetIsQuickFriendOpenImpl()
        {            
            return _IfetionCore.AmsGetIsQuickFriendOpenImpl();
        }
        /// <summary>
        /// Makes the same core call as AmsGetIsQuickFriendOpenImpl, so both return identical
        /// results.
        /// </summary>
        public int AmsGetIsQuickFriendOpenImplF()
        {
            return _IfetionCore.AmsGetIsQuickFriendOpenImpl();
        }

        public void AMSShowFinish_CallBack()
        {
            _IfetionCore.AMSShowFinish_CallBack();
        }

    }
}
