/*
 * Each constant gives an ApiCode response code a shorter name, with the same value, so a handler
 * can switch on either name.
 */
namespace com.zenradex.msg.api
{
    /// <summary>
    /// The reply api codes the scene handlers switch on (the ApiCode responses).
    /// </summary>
    public class ClientApiId
    {
        /// <summary>
        /// These are reply apis, the kind NetSocketMgr stores for requests sent with
        /// handle_time_out. A received reply whose api matches one of these values clears every
        /// wait stored under that value.
        /// </summary>
        public const int PING = ApiCode.API_HEART_BEAT_RESPONSE;
        public const int PVP = ApiCode.API_PVP_RESPONSE;
        public const int LEAVE_ROOM = ApiCode.API_LEAVE_ROOM_RESPONSE;
        public const int WIN = ApiCode.API_WIN_RESPONSE;
        public const int EXCHANGE_TURN = ApiCode.API_EXCHANGE_TURN_RESPONSE;
        public const int RE_MATCH = ApiCode.API_REMATCH_RESPONSE;
        public const int ACCEPT_CHANGE = ApiCode.API_ACCEPT_RESPONSE;
        public const int CAMP = ApiCode.API_CAMP_RESPONSE;
        public const int SHOOT = ApiCode.API_SHOOT_RESPONSE;
        public const int CHAT = ApiCode.API_CHAT_RESPONSE;
        public const int SYNC = ApiCode.API_SYNC_RESPONSE;
        public const int NEW_ROUND_START = ApiCode.API_NEWROUNDSTART_RESPONSE;
        public const int GET_TASK_REWARD = ApiCode.API_GET_TASK_REWARD_RESPONSE;
        public const int GET_REWARD = ApiCode.API_GET_REWARD_RESPONSE;
        public const int FACEBOOK_LINK = ApiCode.API_FACEBOOK_LINK_RESPONSE;
        public const int FACEBOOK_UNLINK = ApiCode.API_FACEBOOK_UNLINK_RESPONSE;
    }
}
