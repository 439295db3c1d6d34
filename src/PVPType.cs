/*
 * Gives the in-match event codes a PVP message's type can hold. Each constant takes its value from
 * a Var code, except one literal. Because they are consts, code that reads them keeps the value it
 * was compiled with.
 */
namespace com.zenradex.msg.api
{
    /// <summary>
    /// The in-match event carried by a PVP message's type, on the match message codes of Var; the
    /// sender's PT member for an event has the same value.
    /// </summary>
    public class PVPType
    {
        public const int ADJUST_ANGLE = Var.TYPE_ADJUST_ANGLE;
        public const int SPIN_ADJUST = Var.TYPE_ADJUST_SPIN;
        public const int ADJUST_STRENGTH = Var.TYPE_ADJUST_STRENGTH;
        public const int SHOOT = Var.TYPE_SHOOT;
        public const int SPIN_CLOSE = Var.TYPE_ADJUST_SPIN_CLOSE;
        /// <summary>
        /// Carries Var's quick-adjust-angle code under a different name.
        /// </summary>
        public const int ANGULAR_VELOCITY = Var.TYPE_QUICK_ADJUST_ANGLE;
        public const int FINE_ADJUST_ANGLE = Var.TYPE_FINE_ADJUST_ANGLE;
        public const int SPIN_SHOW = Var.TYPE_ADJUST_SPIN_SHOW;
        /// <summary>
        /// This is the only literal here rather than a Var code, so it does not change when Var
        /// does.
        /// </summary>
        public const int BREAKOFF_NOT_EXCHANGE_TURN = 13;
        public const int FREE_BALL_SHOW = Var.TYPE_FREEBALL_SHOW;
        public const int FREE_BALL_SELECTED = Var.TYPE_FREEBALL_SELECTED;
        public const int FREE_BALL_MOVE = Var.TYPE_FREEBALL_MOVE;
        public const int FREE_BALL_SELECTED_CANCLE = Var.TYPE_FREEBALL_SELECTED_CANCLE;
        public const int BREAKOFF_ANIMATION = Var.TYPE_SHOWBREAKOFF_ANIMATION;
        public const int EXCHANGE_TURN_OK = Var.TYPE_EXCHANGETURN_OK;
        /// <summary>
        /// Uses Var's TYPE_FIND_ADJUST_ANGLE_3D, the name as Var spells it.
        /// </summary>
        public const int ADJUST_ANGLE_3D = Var.TYPE_ADJUST_ANGLE_3D;
        public const int FINE_ADJUST_ANGLE_3D = Var.TYPE_FIND_ADJUST_ANGLE_3D;
        public const int SWITCH_VIEW_BTN = Var.TYPE_SWITCHVIEW_BTN;
        public const int CHANGE_STICK = Var.TYPE_CHANGESTICK;
        public const int PICK_POCKET_START = Var.TYPE_PICKPOCKET_START;
        public const int PICK_POCKET_END = Var.TYPE_PICKPOCKET_END;
        public const int PUSH_OUT = Var.TYPE_PUSHOUT;
        public const int GIVE_UP_STROKE = Var.TYPE_GIVEUPSTROKE;
    }
}
