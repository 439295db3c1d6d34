namespace com.zenradex.msg.api
{
    /// <summary>
    /// Why a leave-room reply reached a player, on the leave reasons of Var: the opponent left
    /// during the game, after it, or lost the connection to the server.
    /// </summary>
    public class LeaveRoomResponseType
    {
        public const int STATUS_IN_GAME = Var.LEAVE_IN_GAME;
        public const int STATUS_AFTER_GAME = Var.LEAVE_AFTER_GAME;
        public const int STATUS_LOST_CONNECTION = Var.LEAVE_LOST_CONNECTION;
    }
}
