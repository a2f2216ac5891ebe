/*
 * Shared settings for the game. It holds compile-time ids, run-time switches, scene and UI names,
 * display strings, resource paths, tuning values, state names and notification names. Everything
 * is static, so values stay the same across scene loads. ChangeSceneWithLoading is the only
 * method: it stores the scenes to leave and to open, then loads the loading scene.
 */
using UnityEngine;


public class Global
{
    /// <summary>
    /// const values are fixed at compile time and copied into the code that reads them. The static
    /// fields below can be changed while the game runs.
    /// </summary>
    public const float CritDamageRatio = 2.0f; // 暴击伤害暂定2倍
    public const int ReviveWudiId = 1004; //复活无敌效果的技能buff

    /// <summary>
    /// Prop ids and mall ids pair up by name: AttrBuff, WudiBuff and NoCdBuff each have one of
    /// each.
    /// </summary>
    public const int AttrBuffPropId = 10006;
    public const int WudiBuffPropId = 10007;
    public const int NoCdBuffPropId = 10008;

    public const int AttrBuffMallId = 4;
    public const int WudiBuffMallId = 7;
    public const int NoCdBuffMallId = 10;

    public const int DefaultFbId = 10001;
    public const int ShiWanFbId = 30001;
    //测试
    public static bool RunInTestMode = true;
    public static bool ControlWithJoyStick = true;

    public static string MainPlayerTag = "MainPlayer";
    public static string PlayerTag = "Player";
    public static string EnemyTag = "Enemy";
    public static string GhostTag = "Ghost";

    public static string PlayerLayer = "Player";
    public static string EnemyLayer = "Enemy";

    /// <summary>
    /// These three start empty. ChangeSceneWithLoading fills NextScene and PreScene.
    /// </summary>
    public static string NextScene = string.Empty;
    public static string PreScene = string.Empty;
    public static string LoadingScene = "Loading";
    public static string LobbyScene = "Lobby";
    public static string FightScene = "Fight";

    public static string CurMapLevel = string.Empty; // Level_4文件名

    public static int PixelsPerUnit = 100;//比例尺  1米=100像素

    // 战斗进行的时间
    public static float TimeScale = 1.0f;

    // 复活所需要的钻石数量
    public static int ReviveGoodsNeed = 20;

    // 战斗执行周期间隔
    public static float SleepTime = 0.5f;

    // 加密因子
    public static int Secrit = 123;

    // 初始伙伴佩戴装备盔甲id
    public static int DefPartId = 10001;

    public static bool BGMSwitch = true;
    public static bool AudioSwitch = true;

    public static MOBILE mobileOp = MOBILE.CM;
    public static bool isBuffGiftShow = false;
    public static bool isJuexingGiftShow = false;
    public static bool isTopEquipGiftShow = false;
    public static bool isDiamondGiftShow = false;
    public static bool isTELShow = false;

    public static string apkVersionName = "1.1";

    public static bool isLogin = false;

    public static bool IsCT = false;

    public static bool is360 = false;

    public static bool isAnZhi = false;

    public static bool isGuoPan = true;

    /// <summary>
    /// Both caps fit in int, whose maximum is 2,147,483,647.
    /// </summary>
    public static int GoldMax = 999999999;

    public static int DiamondMax = 99999999;

    public static int PartnersEquipNum = 4;

    public static int PartnersSaveDataLength = 10;

    public static int HeroMaxLevel = 60;

    #region String constants

    /// <summary>
    /// Single-character markers, held as strings.
    /// </summary>
    public static string MissFlag = ":";

    public static string CritFlag = ";";

    public static string WanFlag = ">";

    public static string Company = "示例工作室";

    public static string HPName = "生命值:";

    public static string AttackName = "攻击力:";

    public static string DefenseName = "防御力:";

    public static string CritName = "暴击率:";

    public static string StrengthenError1 = "材料不足，无法强化！";

    public static string StrengthenError2 = "铜钱不足，无法强化！";

    public static string JinJieError1 = "材料不足，无法进阶!";

    public static string JinJieError2 = "铜钱不足，无法进阶!";

    public static string ChuzhanNotify = "最少选择一人！";

    public static string DaoJu = "道具";

    public static string CaiLiao = "材料";

    public static string TuZhi = "图纸";

    public static string GoldNotEnough = "铜钱不足，是否前去充值?";

    public static string DiamondNotEnough = "钻石不足，是否前去充值?";

    public static string LevelNotEnoughToUse = "等级不足，无法使用";

    public static string FirstPassFB = "(首次通关)";
    public static string BuffSameType = "已存在同样类型的buff，无法再次使用";
    public static string BuffOnceInBattle = "一场战斗中只能使用一次该buff";

    /// <summary>
    /// {0} and {1} are string.Format slots inside Unity rich-text color tags that paint the values
    /// red.
    /// </summary>
    public static string BuffBuyTip1 = "是否花费 <color=#ff0000ff>{0}</color> 钻石购买 <color=#ff0000ff>{1}</color>";
    /// <summary>
    /// {0:0.#} shows at most one decimal: 6 gives "6" and 6.5 gives "6.5".
    /// </summary>
    public static string BuffBuyTip2 = "是否花费 <color=#ff0000ff>{0:0.#}</color> 元人民币购买 <color=#ff0000ff>{1}</color>";
    public static string HeroBuyTip1 = "是否花费 <color=#ff0000ff>{0}</color> 钻石购买 <color=#ff0000ff>{1}</color>";
    public static string HeroBuyTip2 = "是否花费 <color=#ff0000ff>{0:0.#}</color> 元人民币购买 <color=#ff0000ff>{1}</color>";


    public static string ChongzhiTip1 = "充值";
    public static string ChongzhiTip2 = "360充值";
    public static string ChongzhiTip3 = "安智充值";

    /// <summary>
    /// Names of UI root objects: one top canvas and three layer roots.
    /// </summary>
    public static string UIRoot = "UICanvas";
    public static string UIFixedRoot = "FixedUIRoot";
    public static string UINormalRoot = "NormalUIRoot";
    public static string UIPopupRoot = "PopupUIRoot";

    public static string LobbyBGM = "bgm_city";
    public static string BtnAudio = "AuButton";
    public static string LevelUpRealAudio = "common_hero_lvlup";
    public static string LevelUpEffect2 = "levelup_fx2";
    public static string SkillUpAudio = "AuLevel";
    public static string StrengthenAudio = "AuQianghua";

    /// <summary>
    /// The suffixes 1 to 4 follow the order white, green, blue, purple.
    /// </summary>
    public static string QualityWhite = "quality_1";
    public static string QualityGreen = "quality_2";
    public static string QualityBlue = "quality_3";
    public static string QualityPurple = "quality_4";

    #endregion

    #region Path constants

    /// <summary>
    /// Each path ends with "/", so a name can be appended directly: UIPrefabPath + "Bag" gives
    /// "Perfabs/Ui/Bag".
    /// </summary>
    public static string UIPrefabPath = "Perfabs/Ui/";
    public static string CharacterPrePath = "Perfabs/Characters/";
    public static string EffectPrefabPath = "Perfabs/Effects/";
    public static string MapModelPrePath = "Perfabs/Maps/";
    public static string OtherObjPath = "Perfabs/Objects/";
    public static string AudioPath = "Audios/";
    public static string UIImagePath = "Perfabs/Images/";

    #endregion

    #region Time constants

    public static float BattleSceneDefaultTime = 3.0f;

    public static float PlayerSpurtDistance = 5.0f;

    public static float PlayerMoveSpeed = 1.5f;

    public static float PlayerNormalScale = 0.2f;

    public static float HurtFlyHeightMax = 1.0f;

    /// <summary> 特意为硬直动作写的延迟 </summary>
    public static float StandUpDelay = 0.5f;

    #endregion

    #region Fsm roles states constants

    /// <summary>
    /// Each state name's value equals its field name.
    /// </summary>
    public static string PlayerGlobalState = "PlayerGlobalState";
    public static string PlayerIdleState = "PlayerIdleState";
    public static string PlayerSpurtState = "PlayerSpurtState";
    public static string PlayerWalkState = "PlayerWalkState";
    public static string PlayerAttackState = "PlayerAttackState";
    public static string PlayerLimitedState = "PlayerLimitedState";
    public static string PlayerDieState = "PlayerDieState";

    public static string EnemyGlobalState = "EnemyGlobalState";
    public static string EnemyPatrolState = "EnemyPatrolState";
    public static string EnemyChaseState = "EnemyChaseState";
    public static string EnemyAttackState = "EnemyAttackState";
    public static string EnemyDieState = "EnemyDieState";

    #endregion

    #region CommonData constants

    public static string FirstGame = "firstgame";

    /// <summary>
    /// These values are lowercase and differ from their field names; for example, GoldS holds
    /// "gold".
    /// </summary>
    public static string GoldS = "gold";
    public static string DiamondS = "diamond";
    public static string LevelS = "level";
    public static string PartnersS = "partnersid";
    public static string PartnerBaseS = "partnerbase";

    #endregion

    #region Notification constants

    /// <summary>
    /// Each value equals its field name, so it can serve as a Notification name.
    /// </summary>
    public static string DoubleClick = "DoubleClick";
    public static string TouchPosition = "TouchPosition";
    public static string JoystickMove = "JoystickMove";
    public static string BaPingTouch = "BaPingTouch";
    public static string CdNotify = "CdNotify";
    public static string SkillPAction = "SkillPAction";

    #endregion

    /// <summary>
    /// The names are stored in static fields before the load, so they can still be read after the
    /// scene switches.
    /// </summary>
    public static void ChangeSceneWithLoading(string preScene, string nextScene)
    {
        NextScene = nextScene;
        PreScene = preScene;

        Application.LoadLevel(LoadingScene);
    }

}
