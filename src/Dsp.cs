/*
 * Holds the English text shown by the game's dialogs, match messages, shop panels, rank screens
 * and tutorial, as named string fields on one class that has no methods. Most fields are const, so
 * their text is compiled into each place that uses them. A few are static fields or static arrays,
 * and these can be reassigned or edited at runtime. Several strings are templates: "XXX" marks
 * where a player name goes, "[num]" marks where a number goes, and "[ffcc33]...[-]" is NGUI colour
 * markup that tints the enclosed words.
 */
using UnityEngine;

public class Dsp
{

    #region Match Dialog
    /// <summary>
    /// Fixed seat labels for the two players and the local player; none of them contains the XXX
    /// marker, so they can be dropped into the templates below as the name.
    /// </summary>
    public const string PLAY_ONE = "Player one";
    public const string PLAY_TWO = "Player two";
    public const string PLAY_SELF = "You";
    /// <summary>
    /// Static rather than const, unlike its neighbours, so code can assign a different opponent
    /// label at runtime and every later read sees the new value.
    /// </summary>
    public static string PLAY_OPPO = "Oppo";
    /// <summary>
    /// The same three letters appear in PLAY_WIN, PLAY_TURN and the other templates, so calling
    /// Replace with this token and a name fills them in; for example, PLAY_WIN with PLAY_ONE
    /// becomes "Player one wins this round".
    /// </summary>
    public const string PLAYER_REPLACE = "XXX";
    public const string PLAY_WIN = "XXX wins this round";
    public const string PLAY_FREEBALL = "XXX has the ball in hand";
    /// <summary>
    /// Fixed text for the local player, while PLAY_BREAKING below is the template used for any
    /// named player.
    /// </summary>
    public const string SELF_BREAKING = "You are breaking";
    public const string PLAY_BREAKING = "XXX's breaking";
    public const string BREAKING_ILLEGAL = "XXX made an illegal break";
    public const string BREAKING_RESTART = "The game was restarted due to the illegal break";
    public const string PLAY_FOUL_BADHIT_STRIP = "XXX failed to hit a striped ball";
    public const string PLAY_FOUL_BADHIT_SOLID = "XXX failed to hit a solid-colored ball";
    public const string PLAY_FOUL_CUE_POT = "XXX potted the cue ball";
    /// <summary>
    /// Carries no XXX marker, so it reads the same whichever player committed the foul.
    /// </summary>
    public const string PLAY_FOUL_CUE_NO_HIT = "The cue ball did not strike another ball";
    public const string PLAY_FOUL_BADSTROCK = "Illegal break";
    public const string PLAY_FOUL_TIMEOUT = "Time is out";
    /// <summary>
    /// SELF_TURN and OPPO_TURN are fixed texts; PLAY_TURN needs a name substituted for XXX.
    /// </summary>
    public const string SELF_TURN = "Your turn";
    public const string OPPO_TURN = "Opponent's turn";
    public const string PLAY_TURN = "XXX's turn";
    public const string GIVEUP_STRICK = "XXX give up the turn";
    public const string PUSH_OUT = "XXX push-out!";
    public const string SELF_WIN = "You win";
    public const string SELF_LOSE = "You lose";
    /// <summary>
    /// The two group-assignment messages are phrased for the local player only.
    /// </summary>
    public const string PLAY_STRIP = "You are stripes";
    public const string PLAY_SOLIDE = "You are solids";
    /// <summary>
    /// Rematch request and refusal lines, written in the first person.
    /// </summary>
    public const string WANTREMATCH = "I want to play again!";
    public const string CANNOTREMATCH = "I can't play!";
    public const string TOUR_ROUND = "Round";
    #endregion

    #region WEEK RANK
    /// <summary>
    /// Reward and result messages for the weekly ranking screens.
    /// </summary>
    public const string REWARD_DSP_BONUS = "You get a new gift!";
    public const string REWARD_DSP_INSTEAD = "Here is another gift instead of the original one you owned.";
    public const string WEEK_RANK_NO_PRIZE = "You don't meet the reward condition of last week.";
    public const string WEEK_RANK_NO_RESULT = "There are no results available since you didn't play last week.";
    public const string WEEK_RANK_LEAGUE_TIER = "You have promoted to next league tier!";
    public const string TITLE_LAST_WEEK_RESULT = "LAST WEEK RESULT";
    /// <summary>
    /// Differs from RANK_RULE_TITLE_REGION only by a trailing space, so the two are not equal when
    /// compared as strings.
    /// </summary>
    public const string RANK_RULE_TITLE_WORLD = "RANK RULE ";
    public const string RANK_RULE_TITLE_REGION = "RANK RULE";
    public const string RANK_RULE_TITLE_LEAGUE = "LEAGUE INFORMATION";
    /// <summary>
    /// The \n escapes break this rule text into separate lines when a label renders it.
    /// </summary>
    public const string RANK_LEAGUE_RULE = "There are 7 league tiers to climb.\nYour leauge tier is based on your level at the start of the week.\nYou move up the next tier by earning XP and upgrading your level.\nFinish in the top 3 to win a prize!\nAt the end of the week, come back to check if you won a league prize, or you have been promoted to the next tier!";
    /// <summary>
    /// Each \n\n pair leaves an empty line between the rules.
    /// </summary>
    public const string RANK_WORLD_REGION_RULE = "Rank is based on total weekly winnings.\n\nFinish in the top 3 to win a prize!\n\nAt the end of the week, come back to check if you won a prize! \n\nYou need to open the app to claim your prize.";
    public const string Rank_RESULT_DLG_NO_PRIZE_DSP = "You don't receive any prize form last week";
    #endregion


    /// <summary>
    /// The trailing space keeps appended tip text from running into the colon.
    /// </summary>
    public const string TIPS = "Tips: ";
    /// <summary>
    /// Template for a number; replacing "[num]" with 12 gives "Need Level 12".
    /// </summary>
    public const string LV_NOT_ENOUGH = "Need Level [num]";
    public const string UNLOCK_LV = "Unlock Level";
    public const string CONNECTING = "Connecting...";
    public const string CONNECT_SUCCESS = "Connect successfully!";
    public const string CONNECT_FAILED = "Connect failed!";
    public const string CONNECT = "Connect";


    #region Operation Status
    /// <summary>
    /// Generic failure texts. Several later groups repeat the same wording in their own constants,
    /// so editing one constant here leaves those copies unchanged.
    /// </summary>
    public const string ERROR_NOCOINS = "Need more chips!";
    public const string ERROR_NOGEMS = "Need more gold bars";
    public const string ERROR_SYNCFAILED = "Synchronize data failed!";
    public const string ERROR_INVALID = "Request is invalid.";
    public const string ERROR_TIMEOUT = "Request is time out.";
    public const string ERROR_OWNED = "Item has owned.";
    public const string ERROR_NONET = "Net has not connected!";
    public const string ERROR_NOT_LOGINED = "You have not logined!";
    public const string ERROR_SERVER_DISABLE = "The current services are not available!";
    public const string ERROR_CONNECT_SERVER_FAILED = "Unable to connect server, please check the network!";
    public const string ERROR_NOT_ENGOUGH = "Items are not enough!";

    #endregion

    #region Operation Cue Charge

    /// <summary>
    /// Each operation group follows one pattern: a dialog title, a title shown while the request is
    /// pending (_HANDING or _HANDLEING), success and failure titles, then result lines that explain
    /// the outcome.
    /// </summary>
    public const string OPERATION_CHARGE_TITLE = "CUE CHARGE";
    public const string OPERATION_CHARGE_TITLE_HANDING = "Cue Charging...";
    public const string OPERATION_CHARGE_TITLE_SUCCESS = "Cue Charge Successfully!";
    public const string OPERATION_CHARGE_TITLE_FAILED = "Cue Charge Failed!";
    public const string OPERATION_CHARGE_RESULT_SUCCESS = "Cue charge successfully.";
    public const string OPERATION_CHARGE_RESULT_FAILED = "Request is invalid.";


    /// <summary>
    /// Opening and closing auto charge use the same title/result layout as the single charge above.
    /// </summary>
    public const string OPERATION_CHARGE_OPEN_TITLE_HANDLEING = "Open Cue Auto Charge...";
    public const string OPERATION_CHARGE_OPEN_TITLE_SUCCESS = "Open Cue Auto Charge Successfully!";
    public const string OPERATION_CHARGE_OPEN_TITLE_FAILED = "Open Cue Auto Charge Failed!";
    public const string OPERATION_CHARGE_OPEN_RESULT_SUCCESS = "Open cue auto charge successfully.";
    public const string OPERATION_CHARGE_OPEN_RESULT_FAILED = "Request is invalid.";

    public const string OPERATION_CHARGE_CLOSE_TITLE_HANDLEING = "Close Cue Auto Charge...";
    public const string OPERATION_CHARGE_CLOSE_TITLE_SUCCESS = "Close Cue Auto Charge Successfully!";
    public const string OPERATION_CHARGE_CLOSE_TITLE_FAILED = "Close Cue Auto Charge Failed!";
    public const string OPERATION_CHARGE_CLOSE_RESULT_SUCCESS = "Close cue auto charge successfully.";
    /// <summary>
    /// Unlike the charge and open failure results, which read "Request is invalid.", this one
    /// carries the same time-out wording as ERROR_TIMEOUT.
    /// </summary>
    public const string OPERATION_CHARGE_CLOSE_RESULT_FAILED = "Request is time out.";
    #endregion

    #region Buy Item
    /// <summary>
    /// Purchase dialog texts, with one failure result for each failure case named in the constant.
    /// </summary>
    public const string OPERATION_BUY_ITEM_TITLE = "BUY ITEM";
    public const string OPERATION_BUY_ITEM_TITLE_HANDING = "Purchasing...";
    public const string OPERATION_BUY_ITEM_TITLE_SUCCESS = "Purchase Successfully!";
    public const string OPERATION_BUY_ITEM_TITLE_FAILED = "Purchase Falied!";
    public const string OPERATION_BUY_ITEM_RESULT_SUCCESS = "";
    /// <summary>
    /// Same text as ERROR_NOCOINS and ERROR_NOGEMS but declared separately, so each must be edited
    /// on its own.
    /// </summary>
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_NOCOINS = "Need more chips!";
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_NOGEMS = "Need more gold bars";
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_USER_NOT_FOUND = "Request is invalid.";
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_OWNED = "Item has owned.";
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_REQUEST_INVALID = "Request is invalid.";
    public const string OPERATION_BUY_ITEM_RESULT_FAILED_OTHER = "Request is invalid.";


    #endregion

    #region OPEN BOX
    /// <summary>
    /// The open-box group defines only pending and failure texts and has no success title or
    /// result.
    /// </summary>
    public const string OPERATION_OPEN_BOX_TITLE = "OPEN OBX";
    public const string OPERATION_OPEN_BOX_TITLE_HANDING = "Openning Box...";
    public const string OPERATION_OPEN_BOX_TITLE_FAILED = "Open Box Falied!";
    public const string OPERATION_OPEN_BOX_RESULT_FAILED_NOT_ENOUGH = "Items are not enough!";
    public const string OPERATION_OPEN_BOX_RESULT_FAILED_BAD_DATA = "Request is invalid.";
    public const string OPERATION_OPEN_BOX_RESULT_FAILED_OTHER = "Request is invalid.";


    #endregion

    #region OPERATION GET CUE 
    /// <summary>
    /// Cue-acquisition dialog texts, which have a single failure result.
    /// </summary>
    public const string OPERATION_GET_CUE_TITLE = "GET CUE";
    public const string OPERATION_GET_CUE_TITLE_HANDING = "Getting Cue...";
    public const string OPERATION_GET_CUE_TITLE_SUCCESS = "Get Cue Successfully!";
    public const string OPERATION_GET_CUE_TITLE_FAILED = "Get Cue Falied!";
    public const string OPERATION_GET_CUE_RESULT_FAILED_INVALID = "Request is invalid.";

    #endregion

    #region OPERATION REWARD
    /// <summary>
    /// Reward-claim dialog texts, with owned, bad-data and invalid failure results.
    /// </summary>
    public const string OPERATION_REWARD_TITLE = "REWARD";
    public const string OPERATION_REWARD_TITLE_HANDING = "Getting Reward...";
    public const string OPERATION_REWARD_TITLE_SUCCESS = "Get Reward Successfully!";
    public const string OPERATION_REWARD_TITLE_FAILED = "Get Reward Falied!";
    public const string OPERATION_REWARD_RESULT_FAILED_OWNED = "Item has owned.";
    public const string OPERATION_REWARD_RESULT_FAILED_BAD_DATA = "Request is invalid.";
    public const string OPERATION_REWARD_RESULT_FAILED_INVALID = "Request is invalid.";
    #endregion

    #region OPERATION SPIN
    /// <summary>
    /// Spin dialog texts; a failed request and an otherwise invalid one get different results.
    /// </summary>
    public const string OPERATION_SPIN_TITLE = "SPIN";
    public const string OPERATION_SPIN_TITLE_HANDING = "Spinning ...";
    public const string OPERATION_SPIN_TITLE_FAILED = "Spin Falied!";
    public const string OPERATION_SPIN_RESULT_FAILED_ERROR = "Request failed.";
    public const string OPERATION_SPIN_RESULT_FAILED_OTHER = "Request is invalid.";
    #endregion

    #region FACEBOOK LINK
    /// <summary>
    /// Facebook linking has three distinct success results: newly linked, already linked, and the
    /// case named "taken", which reports a player-data update.
    /// </summary>
    public const string OPERATION_FACEBOOK_LINK_TITLE = "FACEBOOK LINK";
    public const string OPERATION_FACEBOOK_LINK_TITLE_HANDING = "Facebook linking ...";
    public const string OPERATION_FACEBOOK_LINK_TITLE_SUCCESS = "Link Successfully!";
    public const string OPERATION_FACEBOOK_LINK_TITLE_FAILED = "Link Failed!";
    public const string OPERATION_FACEBOOK_LINK_RESULT_SUCCESS = "Link facebook successfully.";
    public const string OPERATION_FACEBOOK_LINK_RESULT_SUCCESS_ALREADY_LINKED = "Already Linked.";
    public const string OPERATION_FACEBOOK_LINK_RESULT_SUCCESS_ALREDAY_TAKEN = "Update Player date successfully.";
    public const string OPERATION_FACEBOOK_LINK_RESULT_FAILED_AUTH_FAILED = "Facebook auth failed.";
    public const string OPERATION_FACEBOOK_LINK_RESULT_FAILED_LINK_ERROR = "Facebook Link Failed.";
    #endregion

    #region Facebook UnLink
    /// <summary>
    /// Unlink failure results, one for each case named in the constant.
    /// </summary>
    public const string OPERATION_FACEBOOK_UNLINK_TITLE = "FACEBOOK UNLINK";
    public const string OPERATION_FACEBOOK_UNLINK_TITLE_HANDING = "Facebook unlink ...";
    public const string OPERATION_FACEBOOK_UNLINK_TITLE_SUCCESS = "UnLink Successfully!";
    public const string OPERATION_FACEBOOK_UNLINK_TITLE_FAILED = "UnLink Failed!";
    public const string OPERATION_FACEBOOK_UNLINK_RESULT_SUCCESS = "UnLink Successfully.";
    public const string OPERATION_FACEBOOK_UNLINK_RESULT_FAILED_UNLINK = "User Do Not Link Facebook id .";
    public const string OPERATION_FACEBOOK_UNLINK_RESULT_FAILED_NOT_LINKED = "Facebook Do Not Linked.";
    public const string OPERATION_FACEBOOK_UNLINK_RESULT_FAILED_NOT_MATCH = "Facebook id do not match.";
    public const string OPERATION_FACEBOOK_UNLINK_RESULT_FAILED_AUTH_FAILED = "Facebook authorization failed.";
    #endregion

    /// <summary>
    /// The [ffcc33]...[-] pair tints "Epic box" in NGUI labels, and the rest of the sentence keeps
    /// the label's own colour.
    /// </summary>
    public const string DAILY_BOUNS_DSP = "Get a [ffcc33]Epic box[-] for free by playing the game for 7 consecutive days!";
    /// <summary>
    /// Three entries in rarity order: normal, rare, epic. Arrays are static and their elements are
    /// writable, so any code can change the shared text.
    /// </summary>
    public static string[] SHOP_CUE_BOX_ITEM_DSP = new string[]
        {
            "Guaranteed 1 piece of normal cue",
            "Guaranteed 1 piece of rare cue",
            "Guaranteed 1 piece of epic cue"
        };
    /// <summary>
    /// Combines NGUI colour markup around "CUE PIECE" with plain text.
    /// </summary>
    public const string SHOP_CUE_BOX_DSP = "Guarantees a [ffcc33]CUE PIECE[-]  in every CUE BOX ! Unlock all 4 pieces to collect a cue ";
    /// <summary>
    /// Template; the "[num]" token is meant to be replaced with the maximum name length.
    /// </summary>
    public const string CHANGE_NAME_LENGTH_IS_BAD = "The name max length is [num]!";
    /// <summary>
    /// Same rarity order as SHOP_CUE_BOX_ITEM_DSP, so one rarity index selects matching lines in
    /// both arrays.
    /// </summary>
    public static string[] CUE_DLG_GET_FRAGMENT_DSP = new string[]
        {
            "You get a piece of normal cue!",
            "You get a piece of rare cue!",
            "You get a piece of epic cue!"
        };
    /// <summary>
    /// Three promotional lines, one per array slot.
    /// </summary>
    public static string[] LIMITED_TIME_ITEM_DSP = new string[]
        {            
            "Buy it now, you will have a perfect beginning!",
            "Make some different, get a new table!",
            "Win a super cue from these magic boxes right now!"
        };
    /// <summary>
    /// Six cue property descriptions. Only the first two hold a "[num]" token inside colour markup;
    /// replacing it with 5 gives a tinted "+5%".
    /// </summary>
    public static string[] CUE_INFO_PROPERTY_DSP = new string[]
        {
            "Entry Fee Payback. Earn Coins [ffcc33]+[num]%[-] per cue.",
            "XP Bonus. Earn Bonus XP, [ffcc33]+[num]%[-] per cue.",
            "Makes your shot more powerful.",
            "Increases the guideline length.",
            "Increases the spin of your shot.",
            "Gives you additional time per shot."
        };
    /// <summary>
    /// Four help lines on cue energy; the first uses \n to split into two lines.
    /// </summary>
    public static string[] CUE_INFO_CHARGE_DSP = new string[]
        {
            "Each cue has 50 energy units.\nYou spend one unit for each shot.",
            "Once out of energy, your cue loses its powers.",
            "You can recharge your cue energy with coins.",
            "keep your cue always charged with auto_recharge."
        };
    public const string CUE_DLG_DURABILITY_OUT_DSP = "Your cue has run out of energy, it loses its powers.";
    public const string LIMITED_TIME_DLG_DSP = "This pack can be purchased once a time.";
    /// <summary>
    /// Confirmation text shown on leaving a match.
    /// </summary>
    public const string LEAVE_DLG_DSP = "If you leave now, you will lost the game. Are you sure?";
    public const string RATE_DLG_DSP_TITLE = "Enjoy Pool 3D ?";
    public const string RATE_DLG_DSP_CONTENT = "5-star rating from you help us provide free updates!";
    public const string SLOT_DLG_DAILY_FREE_DSP = "Slot free once a day";
    public const string VERSION_UPDATE_DSP_TITLE = "Your 3D Pool is out of data";
    public const string VERSION_UPDATE_DSP = "Update your 3D Pool to ensure the best experience.";
    public const string INVALID_USER = "User information is not correct!";
    public const string FACEBOOK_DLG_DSP_TITLE = "Connect to safeguard \nyour progress";
    /// <summary>
    /// The colour markup highlights the gold-bar reward.
    /// </summary>
    public const string FACEBOOK_DLG_DSP_CONTENT = "You can get [ffcc33]25 free gold bars [-]after login facebook account!";
    public const string SETTING_DLG_FACEBOOK_DSP_TITLE = "Connect your account";
    public const string SETTING_DLG_FACEBOOK_DSP_CONTENT = "Connect to play with your friends and safeguard your progress.";

    /// <summary>
    /// Fixed requirement message.
    /// </summary>
    public const string FACEBOOK_NEED_HIGH_VERSION = "Need android system version 2.3 and up!";

    /// <summary>
    /// EXP and COINBACK end in ": " so that a value appended to them is separated from the label.
    /// </summary>
    public const string EXP = "Exp: ";
    public const string COINBACK = "CoinBack: ";
    /// <summary>
    /// Six tutorial messages in step order, so a step counter starting at 0 can index them
    /// directly.
    /// </summary>
    public static string[] TUTORIAL_STEP_DSP = new string[]
        {
            "Welcome! Before we find you an opponent, we will teach you the controls. Just follow the instructions.",
            "Drag the finger to move the cue, and aim the yellow ball.",
            "Drag and release the power bar to make a shot.",
            "Oops, try to pot the yellow ball again!",
            "Tap 2D/3D button to change the view to 2D now.",
            "You're ready for the first game!"
        };
    /// <summary>
    /// Static rather than const, so it can be reassigned at runtime. It names a different target
    /// ball than step 1 of TUTORIAL_STEP_DSP.
    /// </summary>
    public static string TUTORIAL_2D_STEP1_DSP = "Drag the finger to move the cue, and aim the red ball.";
}
