/*
 * Gathers the game's fixed values in one static class with nested groups: reward amounts, pop-up
 * texts, index enums, asset and CSV path strings, object tags, purchase and ad identifiers, and
 * feature switches. Nothing here runs logic, and other code reads these members directly. Members
 * marked const are copied into each caller when it is compiled. The static fields and arrays are
 * ordinary shared state that any code can reassign or alter in place.
 */
using UnityEngine;

public static class ConstantsManager {
	/****************   GLOBAL_VARIABLES   ******************/
	public static int[] GACHA_LIST = new int[]{ 50, 100, 150, 200, 250, 300 };
	/// <summary>
	/// Seven animation name strings whose numeric suffixes run from 25 to 300.
	/// </summary>
	public static string[] ROULETTE_ANIMATION = new string[]{ "roulette_25", "roulette_50", "roulette_100", "roulette_150", "roulette_200", "roulette_250", "roulette_300"};

	/// <summary>
	/// Texts for pop-up dialogs. They are static fields rather than const, so they can be replaced
	/// at runtime. NoADSEligibity and NoADSANDBigEligibity currently hold the same text.
	/// </summary>
	public static class POPUP_Message{
		public static string NoADSEligibity = "You are already buy this offer or not eligible for this anymore!";
		public static string NoADSANDBigEligibity = "You are already buy this offer or not eligible for this anymore!";
		public static string NoVideoLoaded = "Sorry. no video now. Please wait.";
		public static string OnInitializeFailed = "Purchanse Initialize Failed!";
		public static string OnPurchaseFailed = "Purchanse Failed!";
		public static string OnGiftConfirmation = "Congratulation! gift added in your store";
		public static string OnGiftFailure = "Sorry, Invalid gift code!";
		public static string RestoreFailureNotSupported = ("RestorePurchases FAIL.Not supported on this platform.!");
		public static string RestoreFailureNotInitialized = ("RestorePurchases FAIL.Not initialized.!");
		public static string RestoreStarted = ("RestorePurchases started...!");
		public static string Do_you_want_to_use_this = "Do you want to use this?";
		public static string GetYourGiftTitle = "Get your gift by sending us the referral code";
		public static string Do_you_want_to_star_by_watching_video = "Do you want 3 star by watching a video?";
	}

	/// <summary>
	/// Values are numbered implicitly, from 0 for PAGE_GAME to 3 for PAGE_HOME.
	/// </summary>
	public enum PAGE_PREVIOUS_NAVIGTION{
		PAGE_GAME, PAGE_STAGE, PAGE_COSTUME, PAGE_HOME
	}

	//Enum to handle the category page item loading
	public enum PANEL_CATEGORY_LOAD_INDEX{
		/// <summary>
		/// Implicit values run from 0 to 3, so each name can serve as a position, for example
		/// CATEGORY_PRICE as index 3.
		/// </summary>
		LIST_INDEX, CATEGORY_TYPE, CATEGORY_IMAGE_NAME, CATEGORY_PRICE
	}

	/// <summary>
	/// Seven implicit values, from LIST_INDEX as 0 through PARENT as 6.
	/// </summary>
	public enum PANEL_STAGE_DATA_LOAD_INDEX{
		LIST_INDEX, LOWER_STAGE, HIGHT_STAGE, PLACEHOLDER, TASK, REWARD, PARENT
	}

	/// <summary>
	/// Some of these paths end in a slash and some do not. BG_IMAGE_FOLDER, STAGE_IMAGE_FOLDER and
	/// STAGE_TITLE_IMAGE_FOLDER end in a name prefix, so appending 3 to BG_IMAGE_FOLDER gives
	/// RawImage/Game/LineTreasure/BG/bg_3.
	/// </summary>
	public static class SpriteLoad{
		public const string CHARA_MAIN_FOLDER = "RawImage/Game/Character/LT/chara/";
		/// <summary>
		/// Unlike CHARA_MAIN_FOLDER, this folder and the hair and wear folders lack a trailing
		/// slash, so joining one with DEFAULT_FACE needs a separator.
		/// </summary>
		public const string CHARA_FACE_FOLDER = "RawImage/Game/Character/LT/chara/Face";
		public const string CHARA_HAIR_FOLDER = "RawImage/Game/Character/LT/chara/Hair";
		public const string CHARA_BODY_FOLDER = "RawImage/Game/Character/LT/chara/Wear";
		/// <summary>
		/// The default names share the form part_01, and GIFT_HAIR is the second hair entry.
		/// </summary>
		public const string DEFAULT_FACE = "face_01";
		public const string DEFAULT_HAIR = "hair_01";
		public const string DEFAULT_WEAR = "wear_01";
		public const string GIFT_HAIR = "hair_02";
		public const string BG_IMAGE_FOLDER = "RawImage/Game/LineTreasure/BG/bg_";
		public const string STAGE_IMAGE_FOLDER = "RawImage/Game/LineTreasure/stage_image/stage";
		public const string STAGE_TITLE_IMAGE_FOLDER = "RawImage/Game/LineTreasure/stage_title/stage_title";
	}

	/// <summary>
	/// Path strings for game scene objects, grouped by folder: player and goal, enemy shots, water
	/// floors, enemy characters and tutorial helpers.
	/// </summary>
	public static class GamePrefab{
		public const string PLAYER = "Prefab/GameScene/Player/Player";
		public const string GOAL = "Prefab/GameScene/Goal/Goal";
		public const string COUNTDOWN = "Prefab/GameScene/Others/Countdown";
		public const string FLY_COIN = "Prefab/GameScene/Goal/FlyCoin";

		public const string SHOOTFIRE = "Prefab/GameScene/Enemy/Shoots/FireShoot";
		public const string SHOOTEAT = "Prefab/GameScene/Enemy/Shoots/EatingShoot";
		public const string SHOOTWATER = "Prefab/GameScene/Enemy/Shoots/WaterShoot";
		public const string SHOOTWIND = "Prefab/GameScene/Enemy/Shoots/WindShoot";
		public const string SHOOTWaterDrop = "Prefab/GameScene/Enemy/Shoots/LiquidParticle";
		public const string SHOOTGhost = "Prefab/GameScene/Enemy/Shoots/GhoostShoot";

		public const string FLOOR_HORIZONTAL = "Prefab/GameScene/Enemy/WaterDrop/FloorHorizontal";
		public const string FLOOR_VERTICAL = "Prefab/GameScene/Enemy/WaterDrop/FloorVertical";
		public const string STAGE_WATER = "Prefab/GameScene/Enemy/WaterDrop/StageWater";

		public const string ENEMY_NORMAL = "Prefab/GameScene/Enemy/Character/Normal";
		public const string ENEMY_FIRE = "Prefab/GameScene/Enemy/Character/Fire";
		public const string ENEMY_EATER = "Prefab/GameScene/Enemy/Character/Eater";
		public const string ENEMY_GHOST = "Prefab/GameScene/Enemy/Character/Ghost";
		public const string ENEMY_WATER = "Prefab/GameScene/Enemy/Character/WATER";
		public const string ENEMY_WIND = "Prefab/GameScene/Enemy/Character/WIND";
		public const string ENEMY_WaterDroper = "Prefab/GameScene/Enemy/Character/WaterDroper";
		public const string STAGE_WATER_SHOOTER = "Prefab/GameScene/Enemy/Character/StageWaterShooter";

		public const string TUTORIAL_HANDLER = "Prefab/GameScene/Others/TutorialHandler";
		public const string TUTORIAL_HAND = "Prefab/GameScene/Others/TutorialHand";
		public const string TUTORIAL_MANAGER = "Prefab/GameScene/Others/TutorialManager";
	}

	public static class TITLE{
		public const string STAGE = "Stage";
		public const string STAGE_DETAILS = "Stage Detals";
		/// <summary>
		/// Ends with a space, so appending a number gives text such as Stage 5.
		/// </summary>
		public const string TEXT_LV = "Stage ";
	}

	public static class COLOR{
		public static Color HEADER_FOOTER_BG_COLOR = new Color (1.0f, 1.0f, 1.0f, 255.0f);
		/// <summary>
		/// Unity Color takes its components as floats, and 94.0f / 255.0f is about 0.369, a mid
		/// grey.
		/// </summary>
		public static Color HEADER_FOOTER_BUTTON_COLOR = new Color (94.0f / 255.0f, 94.0f / 255.0f, 94.0f / 255.0f, 255.0f);
		public static Color VIEWCONTROLLER_BG_COLOR = new Color (0.0f, 0.0f, 0.0f, 255.0f);
	}

	public enum GAME_TUTORIAL_STATE{
		/// <summary>
		/// Explicit values run from 0 to 3. NULL is 0, which is also the default of an unset field
		/// of this type.
		/// </summary>
		NULL = 0, DRAW_LINE = 1, TAP_START = 2, TAP_COSTUME = 3
	}

	/*Environment Variables*/
	public const string TAG_PLAYER_CHARA = "PlayerChara";
	public const string TAG_GOAL_CHARA = "GoalChara";
	public const string TAG_LINE_CHARA = "LineChara";
	public const string TAG_GAME_PANEL = "GamePanel";
	public const string TAG_VER_BAR_CHARA = "VER_BAR_CHARA";
	public const string TAG_STAR_BAR_HANDLER = "TAG_STAR_BAR_HANDLER";

	/*Enemy Shoot Constants*/
	public const string TAG_shoots = "shoot_tags";
	public const string TAG_tutorial = "tutorial_tags";
	public const string TAG_Enemy_Shooter = "enemy_shooter_tags";
	public const string TAG_CountDown = "countdown_tags";
	public const string TAG_Start_Button = "start_button_tags";
	public const string TAG_Stage_Water = "stage_water_tags";

	/*Costume list item name: image, type and list index*/
	public const char CATEGORY_HEAD_SEPARATOR = '-';

	/*IAP and Premiums*/
	public const string GIFT_ID_YOYAKU_TOP10 = "GIFT_CODE_PLACEHOLDER";
	/// <summary>
	/// Coin amount paired by name with GIFT_ID_YOYAKU_TOP10 above it.
	/// </summary>
	public const int GIFT_COIN_YOYAKU_TOP10 = 5000;

	public static class IAP_PRODUCT_ID{
		/// <summary>
		/// Six product identifiers, numbered 001 to 006 in declaration order.
		/// </summary>
		public const string COINS900 = "001";
		public const string COINS5000 = "002";
		public const string COINS11000 = "003";
		public const string COINS24000 = "004";
		public const string REMOVEADS240 = "005";
		public const string REMOVEADS7000COINS = "006";
	}

	/*Stage Load Data CSV*/
	public const string RESOURCES_CSV = "CSV/";
	/// <summary>
	/// RESOURCES_CSV ends in a slash and the entries after it have no leading slash, so they join
	/// by plain concatenation. For example, RESOURCES_CSV + RESOURCES_CSV_STAGE_DETAILS + 12 gives
	/// CSV/Game/Stage/AllStages/stage12.
	/// </summary>
	public const string RESOURCES_CSV_STAGE_PARENT = "Game/Stage/StageParentList";
	public const string RESOURCES_CSV_STAGE_DETAILS = "Game/Stage/AllStages/stage";
	public const string RESOURCES_CSV_COSTUME_LIST = "Category/Costume_List";


	/*For getting reward system**/
	public const string TRANSITION_PREFAB = "Prefab/TransitionObject";

	/*Links*/
	public const string appUrl = "https://play.google.com/store/apps/details?id=com.linetreasure";

	/**AD Network Paramter**/
	public const string adUnitId = "ADMOB_APP_ID_PLACEHOLDER";
	/// <summary>
	/// Identifiers for separate ad slots, one for each screen or trigger named in the constant.
	/// Since they are const strings, changing any of them needs a recompile of the code that uses
	/// it.
	/// </summary>
	public const string adCategoryInterstitialId = "ADMOB_CATEGORY_INTERSTITIAL_ID_PLACEHOLDER";
	public const string adAfterLosing3TimesInterstitialId = "ADMOB_LOSING_INTERSTITIAL_ID_PLACEHOLDER";
	public const string adShopVideoId = "ADMOB_SHOP_VIDEO_ID_PLACEHOLDER";
	public const string adBannerId = "ADMOB_BANNER_ID_PLACEHOLDER";
	public const string adVideoRouletteId = "ADMOB_ROULETTE_VIDEO_ID_PLACEHOLDER";
	public const string adRectengleHomeId = "ADMOB_HOME_RECTANGLE_ID_PLACEHOLDER";
	public const string adRectengleFailureId = "ADMOB_FAILURE_RECTANGLE_ID_PLACEHOLDER";

	/// <summary>
	/// Because this is a const bool, any branch on it is fixed when the calling code is compiled.
	/// </summary>
	public const bool STAGE_UNLOCK = true;
	/**Ad TEST Boolean**/
	public const bool IS_AD_TEST = false;
	public const int HEIGHTEST_STAGE_NUMBER = 100;
}
