/*
 * Holds the client's shared settings in one static partial class: fixed costs and limits, UI
 * sizes, server interface paths, resource folder prefixes and the names of many panels, items and
 * tips. It also has helpers that turn quality or level numbers into NGUI color tags, Color values
 * and sprite names. GetResourcesVersion reads the Data/config asset synchronously through
 * Resources.Load. LoadConfig and LoadSystemInfo do their reading as coroutines on GameManager,
 * through the shared XmlHelper singleton. InitConfigStaticString or
 * InitConfigStaticStringUnchanged fills the ConfigString table, and the channel, property and
 * equipment-part name lookups index that table directly, so one of those loaders must finish
 * first. GetLanguageFilePath maps a resource path into a per-language folder and saves the chosen
 * language in PlayerPrefs; GetMd5Buffer hashes a ByteBuffer plus the account key and then restores
 * the buffer's position.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic; 
using System.IO;
using System.Xml;   
using Util;

/// <summary>
/// Config表参数读取类 
/// </summary>
public static partial class Config
{   
   
    /// <summary>
    /// status状态值
    /// </summary>
    public static int status = 0;
    public static bool mute;
    /// <summary>
    /// 所有配置文件名
    /// </summary>
    public const string ConfigFileName = "Data/config";
    /// <summary>
    /// Read by LoadSystemInfo for AppName. ConfigFileName above has no file extension, the form
    /// Resources.Load expects, and both GetResourcesVersion and LoadConfig read it.
    /// </summary>
    public const string SysteminfoFileName = "Data/systeminfo";
    /// <summary>
    /// These const values are built into the code that uses them at compile time, unlike the
    /// mutable statics further down, which any code can change at runtime.
    /// </summary>
    public const int CabinSailorCount = 3;
    public const int VipRefresh = 5;
    public const int TurnTablePlayCost = 100;
    public const int EnergySecond = 360;
    //等级字体大小

    public static float FontSize_VeryBig = 36f;

    /// <summary>
    /// The font and picture sizes are mutable statics, so a change made at runtime is seen by every
    /// later reader.
    /// </summary>
    public static float FontSize_Big = 34;

    public static float FontSize_Normal = 30;

    public static float FontSize_Small = 26;

    public static float FontSize_VerySmall = 24;


    public static float PictureSize_VeryBig = 128;
    public static float PictureSize_Big =96;

    public static float PictureSize_Formal = 64;

    public static float PictureSize_Small = 32;


    /// <summary>
    /// Stored as bare hex digits without the surrounding brackets that the tag strings from
    /// GetColorString and the level helpers carry.
    /// </summary>
    public static string Color_Yellow = "ffb400";
    //提示文字停留时间

    public static float Float_Tip_Lasts_Time = 8f;

    /// <summary>
    /// 重置竞技场cd的消费
    /// </summary>
    public const int ResetArenaCdTimeCost = 50;

    /// <summary>
    /// 舰船升级重置的价格
    /// </summary>
    public const int ResetUpgradePropCost = 50;
    /// <summary>
    /// Stays empty until LoadSystemInfo has read the AppName node.
    /// </summary>
    public static string AppName = string.Empty;
    /// <summary>
    /// Stays empty until GetResourcesVersion finds the config asset and copies the LoginServerURL
    /// node text here.
    /// </summary>
    public static string LoginServerURL=string.Empty;

    /// <summary>
    /// The interface values are relative paths with no leading slash; the server address is held
    /// separately in LoginServerURL and FileServerURL.
    /// </summary>
    public static string GetServerList = "getLogic";
    public static string GetLogicPlayer = "getLogicPlayer";
    /// <summary>
    /// Default value only: GetResourcesVersion replaces it with the LoginInterface node text
    /// whenever the config asset loads.
    /// </summary>
    public static string LoginInterface = "handleLogin";
    //1.定义新的账号接口
    public static string LoginInterfaceSJ = "milanor/handleNewLogin";
    public static string LoginInterface91 = "91/handleLogin";
    /// <summary>
    /// Replaced by the RegistInterface node text in GetResourcesVersion, just like LoginInterface.
    /// </summary>
    public static string RegistInterface = "handleRegister";
    public static string RegistSJInterface = "milanor/handleNewRegister";
    /// <summary>
    /// Version1 to Version3 stay empty until LoadConfig fills them. GetResourcesVersion reads the
    /// same nodes but only returns them joined, leaving these fields untouched.
    /// </summary>
    public static string Version1 = string.Empty;
    public static string Version2 = string.Empty;
    public static string Version3 = string.Empty;

    public static string SetPlayerSexInterface = "account/usex";
    public static string SetPlayerIconInterface = "account/uavatar";
    public static string SetPlayerAreaInterface = "account/uaddress";
    public static string GetVersionInterface = "account/version";
    public static string GetAnnounce = "getAnnounce";
     
    public static string HandleDelete = "handleDelete";
    public static string forceLogin = "forceLogin";
    public static string GetMainAnnounce = "getHeadlines"; 
    public static string LoginInterfaceLJ = "lj/handleLogin";
    public static string LoginInterfaceUC = "uc/handleLogin";
    public static string LoginInterfaceMi = "mi/handleLogin";
    public static string LoginInterfaceBD = "bd/handleLogin";
    public static string LoginInterface360 = "qh/handleLogin";
    public static string LoginInterfaceVivo = "vivo/handleLogin";
    public static string LoginInterfaceOppo = "oppo/handleLogin2";
    public static string LoginInterfaceTencent = "tencent/handleLogin";
    public static string LoginInterfaceMzw = "mzw/handleLogin";
    public static string LoginInterfaceM4399 = "4399/handleLogin";
    public static string LoginInterfaceKugou = "kugou/handleLogin";
    public static string ChangeUserPassword = "changeUserPassword";
    public static string ChangeUserPasswordSJ = "milanor/changeUserPassword";
    public static string LoginInterfaceHuawei = "huawei/handleLogin";
    public static string LoginInterfaceFB = "facebook/handleLogin";
    public static string LoginInterfaceFBSJ = "milanor/handleFacebookLogin";
    
    public static string LoginInterfaceVK = "vk/handleLogin";
    
    public static string LoginInterfaceFenvevia = "fenvevia/handleLogin";
    public static string LoginInterfaceAiPai = "aipai/handleLogin";
    public static string LoginInterfaceAnZhi = "anzhi/handleLogin";
    public static string LoginInterfaceYouLong = "yl/handleLogin";
    public static string LoginInterfaceKuaiYong = "kuaiyong/handleLogin";
    public static string LoginInterfaceLanGang = "langang/handleLogin";
    public static string loginInterfaceEFun = "efun/handleLogin";
    public static string LoginInterfaceFenviTo = "moyoyo/handleLogin";
    public static string AccountTransfer = "riben/moveAccount";
    public static string LoginInterfaceRiBen = "riben/handleLogin";
    public static string LoginInterfacePYW = "pyw/handleLogin";

    public static string ScenePath = "Prefabs/Scene/";
    /// <summary>
    /// A fixed absolute URL, unlike the relative interface paths, and no loader in this class
    /// replaces it.
    /// </summary>
    public static string CallBackUrl = "http://notify.example:10001/RechargeServer/rsyn/navalLjpay.jsp";
    /// <summary>
    /// Starts empty, and no method in this class assigns it.
    /// </summary>
    public static string ChanelCallbackUrl = string.Empty;

    /// <summary>
    /// Empty until GetResourcesVersion copies the FileServerURL node text into it.
    /// </summary>
    public static string FileServerURL=string.Empty;
    /// <summary>
    /// The upload and download paths end with a slash so a file name can follow directly.
    /// </summary>
    public static string FileUploadInterface = "up/";
    public static string FileDownInterface = "down/";
    public static string FileDownInterfaceTencent = "down/Tencent/";
    public static string FileDownInterfaceRuss = "down/Russ/";
    public static string FileDownInterfaceEurope = "down/Europe/";

    /// <summary>
    /// Evaluated on every read, so toggling AccountControl.isExamineMode switches the folder for
    /// all later calls. In examine mode it is ShenHePlayerIcon/, otherwise PlayerIcon/.
    /// </summary>
    public static string PlayerIconPath  { get { return AccountControl.isExamineMode ?"ShenHePlayerIcon/":"PlayerIcon/"; } }

    /// <summary>
    /// 固定显示查看详情的管卡ID
    /// </summary>
    public static int ShowViewBtnGuanQiaId = 6;
    public static int SaveUserCount = 10;
     /// <summary>
    /// 可升级右下角按钮玩家等级
    /// </summary>
    public static int PromotionPlayerLv = 20;

    public static int MaxCaptainCount = 200;
    public static int MaxSailorCount = 200;
    /// <summary>
    /// Starts as the zero vector, and nothing in this class assigns it.
    /// </summary>
    public static Vector2 GetScreen = new Vector2();
    /// <summary>
    /// Folder prefixes end with a slash so a resource name can be appended without adding a
    /// separator.
    /// </summary>
    public static string ShipPath = "Prefabs/Ships/";
    public static string EffectPath = "Prefabs/Effect/";
    public static string AnimPath = "Prefabs/AnimEffect/";
    public static string CannonAniPath = "Animations/Cannon/";
    public static string PanelPath = "Prefabs/Panels/";
    public static string AudioPath = "Audio/";
    /// <summary>
    /// The panel, item and tip names below are plain strings. Some values include a subfolder, such
    /// as Props/PropsPanel or Pvp/RankingPanel, and several differ from their field names, so
    /// search by the value when looking for the asset.
    /// </summary>
    public static string PlayerPanel = "PlayerPanel";
    public static string StartPanel = "StartPanel";
    public static string LoginPanel = "LoginPanel";
    public static string RegisterPanel = "RegisterPanel";
    public static string ServersPanel = "ServersPanel";
    public static string CreatePlayerPanel = "CreatePlayerPanel";
    public static string ServerItem = "ServerItem";
    public static string ServerBTItem = "ServerBTItem";
    /// <summary>
    /// 剧情界面
    /// </summary>
    public static string StoryPanel = "StoryPanel";
    public static string HeroPanel = "HeroPanel";
    public static string HeroDetailedPanel = "HeroDetailedPanel";
    public static string OldHeroDetailedPanel = "OldHeroDetailedPanel"; 
    public static string CardStoryPanel = "CardStoryPanel";
    public static string RandomCardPanel = "RandomCardPanel";
    public static string RandomSingelPanel = "RandomSingelPanel";
    public static string PropsPanel = "Props/PropsPanel";
    public static string HeroTrainPanel = "HeroTrainPanel";
    public static string PreviewPanel = "PreviewPanel";
    public static string FoodHeroPanle = "FoodHeroPanle";
    public static string GloryPanel = "Glory/GloryPanel";
    public static string SocialityPanel = "Sociality/SocialityPanel";
    public static string SocialityPanel1 = "Sociality/SocialityPanel1";
    
    public static string FriendsPanel = "FriendsPanel";
    public static string AddFindFriendPanel = "Sociality/AddFindFriendPanel";
    public static string FriendItem = "FriendItem";
    public static string ChatPanel = "ChatPanel";
    public static string ChatMenuPanel = "ChatMenuPanel";
    public static string MailPanel = "MailPanel";
    public static string MaiItemlPanel = "MaiItemlPanel";
    public static string GuanKaPanel = "GuanKaPanel";
    public static string RankingPanel = "Pvp/RankingPanel";
    public static string ResistPanel = "Pvp/ResistPanel";
    public static string RecordPanel = "Pvp/RecordPanel";
    public static string MartialPanel = "Martial/MartialPanel";
    /// <summary>
    /// The value is Fame/FamousPlayerPanel, not the field name, so the asset goes by that string.
    /// </summary>
    public static string HallOfFamePanel = "Fame/FamousPlayerPanel";
    public static string GuidePanel = "GuidePanel";
    public static string GiftPanel = "Gift/GiftPanel";

    //舰船收集画册
    public static string CollectionPanel = "Collection/CollectionPanel";
    public static string WarCenterPanel = "WarCenterPanel";
    public static string OPtionPanel = "Option/OptionPanel";

    public static string ArenaPanel = "ArenaPanel";
    public static string PeakArenaPanel = "PeakArenaPanel";
    public static string ShipListPanel = "ShipListPanel";
    public static string ActivityPanel = "ActivityPanel";
    public static string ActivityGrowUpPanel = "ActivityGrowUpPanel";
    public static string InstitutePanel = "InstitutePanel";
    public static string ChongZhiPanel = "ChongZhiPanel";
    public static string VipPanel = "VipPanel";
    public static string RankPanel = "RankPanel";
    //嫌疑战役军衔站面板 MilitaryRankPanel
    public static string MilitaryRankPanel = "MilitaryRankPanel";
    //嫌疑战役军衔排行榜界面 MilitaryRankHelpPanel
    public static string MilitaryRankHelpPanel = "MilitaryRankHelpPanel";
    public static string BattleShipFactoryPanel = "BattleShipFactoryPanel";
    public static string FactoryFightBalancePanel = "FactoryFightBalancePanel";
    public static string ManagerBlueMapPanel = "ManagerBlueMapPanel";
    public static string DrawBlueMapPanel = "DrawBlueMapPanel";
    public static string RegistrationItem = "RegistrationItem";
    public static string GuildMapPanel = "GuildMapPanel";
    public static string LimitShipPanel= "LimitShipPanel";
    public static string CrossServerFightBalancePanel = "CrossServerFightBalancePanel";


    public static string ComponentItemPath = "Prefabs/Items/";

    public static string UIIcon = "UIIcon";
    public static string ShopNewPanel = "ShopNewPanel";
     public static string TipShare = "TipShare";
    //世界BOSS
    public static string WorldBossPanel = "WorldBossPanel";
    public static string WorldBossMemberItem = "WorldBossMemberItem";
    public static string WorldBossGuildRankItem = "WorldBossGuildRankItem";
    public static string WorldBossPlayerRankItem = "WorldBossPlayerRankItem";
    public static string WorldPlayerItem = "WorldPlayerItem";
    public static string WorldRankItem = "WorldRankItem";
    public static string WorldBossFightBalancePanel = "WorldBossFightBalancePanel";
    public static string ShipIconForBoss = "ShipIconForBoss";

    public static string GuankaItem = "GuankaItem";
    public static string ArenaRewardItem = "ArenaRewardItem";
    public static string GuildGuankaGroupItem = "GuildGuankaGroupItem";

    public static string StoryItem = "StoryItem";

    public static string MonsterItem = "MonsterItem";

    public static string FloatTip = "FloatTip";
    public static string FloatIconTip = "FloatIconTip";
    public static string StaticTip = "StaticTip";
    public static string CurrencyTip = "CurrencyTip";
    public static string CurrencyToDimTip = "CurrencyToDimTip";
    public static string TipsShowString = "TipsShowString";
    public static string AddCaptainTip = "AddCaptainTip";
    public static string AddCaptainPieceTip = "AddCaptainPieceTip";
    public static string AddShipTip = "AddShipTip";
    public static string AddCatchShipTip = "AddCatchShipTip";
    public static string AddSailorTip = "AddSailorTip";
    public static string GoDirectTip = "GoDirectTip";
    public static string AddItemTip = "AddItemTip";
    public static string TipsKillBossItem = "TipsKillBossItem";
    public static string ItemToDiamondTip = "ItemToDiamondTip";
    public static string NationSelectTip = "NationSelectTip";
    public static string NationItem = "NationItem";
	public static string GuildNationTip = "GuildNationTip";

    public static string BindingItem="BindingItem"; 
    public static string CardPositionItem = "CardPositionItem";
    public static string HeroItem = "HeroItem";
    public static string SwitchCardGroupItem = "SwitchCardGroupItem";
    public static string CardGroupTabItem = "CardGroupTabItem";



    public static string FightHeroItem = "FightHeroItem";
    /// <summary>
    /// 修炼和吃材料界面的英雄图标
    /// </summary>
    public static string HeroTrainFoodItem = "HeroTrainFoodItem";
    public static string FoodHeroItem = "FoodHeroItem";
    public static string SpellInfoItem = "SpellInfoItem";
    public static string ChatLineItem = "ChatLineItem";
    public static string MailItem = "MailItem";
    public static string OtherPlayerHeroItem = "OtherPlayerHeroItem";
    public static string PvpRankingItem = "PvpRankingItem";
    public static string PvpRecordItem = "PvpRecordItem";
    public static string FamousPlayerItem = "FamousPlayerItem";
    public static string SignInItem = "SignInItem";
    public static string NoticeItem = "NoticeItem";
    public static string GiftItem = "GiftItem";
    public static string CollectionItem = "CollectionItem";
    public static string MopUpItem = "MopUpItem";
    public static string HeroIconPath = "Hero/";
    public static string GuankaIconPath = "Guanka/";
    public static string StoryIconPath = "Story/";
    public static string PropsIconPath = "PropIcon/";
    public static string BuffIconPath = "Buff/";
    public static string HeroBigIconPath = "HeroBig/";
    public static string HeroRectIconPath = "HeroRect/";
    
	public static string UIIconPlayer = "UIIconPlayer";

    public static string CaptainExerciseIconPath = "CaptainExercise/";
 
    public static string ShipBlueShipTypeItem = "ShipBlueShipTypeItem";

    public static string PlayerBigIconPath = "PlayerIconBig/";
    public static string CaptainExpItem = "CaptainExpItem";
    /// <summary>
    /// Unlike most icon folders, this one begins with Icon/. AwakenChallengeFleetBackGroundIcon
    /// holds the same BackGroundIcon/ folder without that prefix.
    /// </summary>
    public static string BackGroundPath = "Icon/BackGroundIcon/";
    /// <summary>
    /// GetLanguageFilePath puts this before the language name, so the trailing slash matters:
    /// language English and file string give Language/English/string.
    /// </summary>
    public static string LanguagePath = "Language/";
    public static string TongShangBGPath = "Icon/TongShangBG/";

    public static string TipPayChoose = "TipPayChoose";

    /// <summary>
    /// The value, TipsGetTsObjItem, does not match the field name.
    /// </summary>
    public static string TipGetTsInfoChoose = "TipsGetTsObjItem";

    public static string TipUserTerms = "TipUserTerms"; 
    public static string UseDimTip = "UseDimTip";

    public static string DraviTraBdingItem = "DraviTraBdingItem";

    public static string HonorIconPath = "HonorIcon/";
    public static string GloryIconPath = "Glory/";
    public static string FameIconPath = "Fame/";

    public static string WarshipReformPanel = "WarshipReformPanel";
    /// <summary>
    /// 舰船库
    /// </summary>
    public static string ShipHouse = "ShipHousePanel";
    /// <summary>
    /// 蓝图
    /// </summary>
    public static string ShipBluePrints = "ShipBluePrintsPanel";

    public static string FightPanel = "FightPanel";
    public static string AdvancedShellPanel = "AdvancedShellPanel";
    public static string BluePrintLabel = "BluePrintLabel";
    public static string ShipIcon = "ShipIcon";
    public static string WordLabelItem = "WordLabelItem";
    public static string MissionPanel = "MissionPanel";
    public static string TipsFinishMissionItem = "TipsFinishMissionItem";
    
    public static string GmOnlinePanel = "GmOnlinePanel";

    public static string SchoolPanel = "SchoolPanel";
    public static string SkillItem = "SkillItem";

    public static string ManagCaptainSailorPanel = "ManagCaptainSailorPanel";
    public static string SlotMachinePanel = "SlotMachinePanel";
    public static string HonorPanel = "HonorPanel";
    public static string MedalItem = "MedalItem";
    public static string RibbonItem = "RibbonItem";
    public static string HonorItemTips = "HonorItemTips";
    public static string RuleItem = "RuleItem";
    public static string FightShipItem = "FightShipItem";
    public static string FightShipItemSelf = "FightShipItemSelf";
    
    public static string FightShipItemInScene = "FightShipItemInScene";

    public static string BattleReportPanel = "BattleReportPanel";
    /// <summary>
    /// 竞技场结算界面
    /// </summary>
    public static string ArenaFightBalancePanel = "ArenaFightBalancePanel";

    /// <summary>
    /// 攀爬战舰：打爆船只结算与扫荡界面
    /// </summary>
    public static string ClimbingFightBalancePanel = "ClimbingFightBalancePanel";

    /// <summary>
    /// 嫌疑战报界面：打爆船只结算与扫荡界面
    /// </summary>
    public static string MilitaryRankFightBalancePanel = "MilitaryRankFightBalancePanel";
    public static string ShipBookPanel = "ShipBookPanel";
    public static string CurrencyOrItem = "CurrencyOrItem";

    //战船工厂Item
    public static string FactoryPropItem = "FactoryPropItem";
    public static string FactoryBlueMapItem = "FactoryBlueMapItem";
    public static string FactorySweepItem = "FactorySweepItem";

    public static string ShopPanel = "ShopPanel";
    //全服公告
    public static string NoticePanel = "NoticePanel";
    //滚动公告Item  运营后台公告
    public static string RollTextItem = "RollTextItem";
    public static string ShipItem = "ShipItem";
    public static string Island = "IslandPanel";
    public static string OutPutItem = "OutPutItem";
    public static string ShipIconPath = "ShipIcon/";
    /// <summary>
    /// A different folder from ShipIconPath above (Icon/ShipIcon/ versus ShipIcon/), so the two
    /// fields are not interchangeable.
    /// </summary>
    public static string WarShipIconPath = "Icon/ShipIcon/";
    public static string UnitIconPath = "Unit/";
    public static string CaptainIconPath = "CaptainIcon/";
    public static string CaptainIconBigPath = "CaptainIconBig/";
    public static string SkillIconPath = "Skill/";
    public static string InstituteIconPath = "Institute/";
    public static string SailorsIconPath = "Icon/Sailors/";
    public static string SailorsPath = "Sailors/";
    public static string CountryIconPath = "Country/";
    public static string CountryIconBigPath = "CountryBig/";
    public static string CaptainRankPath = "CaptainRank/";
    public static string ActivityIconPath = "Activity/";
    public static string TimeCountBuildItem = "TimeCountBuildItem";
    public static string GuankaScenePanel = "GuankaScenePanel";
    public static string GuankaMapPanel = "GuankaMapPanel";
    public static string GoodsOrCurrencyItem = "GoodsOrCurrencyItem";
    public static string MapItem = "MapItem";
    public static string MissionItem = "MissionItem";
    public static string ShopTSItem = "ShopTSItem";

    public static string ActiveRrewardItem = "ActiveRrewardItem";
    public static string ActiveRrewardBoxItem = "ActiveRrewardBoxItem";

    public static string GmReplyItems = "GmReplyItems";

    public static string PvpPanel = "PvpPanel";
    public static string PvpIslandItem = "PvpIslandItem";
    public static string GuankaGoodsItem = "GuankaGoodsItem";
    public static string MilitaryRankGoodsItem = "MilitaryRankGoodsItem";
    public static string ShipIconForPVP = "ShipIconForPVP";
    public static string PvpCollectItem = "PvpCollectItem";

    //军官学院
    public static string CaptainForAcademyItem = "CaptainForAcademyItem"; 
    public static string CaptainNormalRecruitedItem = "CaptainNormalRecruitedItem";
	public static string SailorNormalRecruitedItem = "SailorNormalRecruitedItem";
    public static string CaptainRollItem = "CaptainRollItem";
    public static string SailorRecruitItem = "SailorRecruitItem";
    public static string SailorItem = "SailorItem";
    public static string ShiphouseSailorItem = "ShiphouseSailorItem";
    public static string FiltrateShipItem = "FiltrateShipItem";

    
    public static string ProjectItem = "ProjectItem";

    //活动界面的活动项，应该通用的
    public static string ActivityItem = "ActivityItem";

    public static string PayTip = "PayTip";
    public static string RechargeTip = "RechargeTip";

    public static string PlayerTitle = "PlayerTitle";

    public static string ShopGoodsItem = "ShopGoodsItem";

    //生产详细界面
    public static string BuildingShowPanel = "BuildingShowPanel";

    public static string RussBdingItem = "RussBdingItem";
    public static string AircraftCarrierToggleItem = "AircraftCarrierToggleItem";
    public static string FenveviaTip = "FenveviaTip";

    public static string ArenaPlayerRankItem = "ArenaPlayerRankItem";
    public static string ArenaShipItem = "ArenaShipItem";
    public static string GuankaNoteItem = "GuankaNoteItem";
    public static string FightTipsItem = "FightTipsItem";
    public static string FightTipsItem2 = "FightTipsItem2";
    public static string FightTipsItem3 = "FightTipsItem3";
    public static string BackpackPanel = "BackpackPanel";
    public static string BackpackItem = "BackpackItem";
    public static string PropForMainPanelItem = "PropForMainPanelItem";
    /// <summary>
    /// Holds the same folder string as PropsIconPath; they are separate fields, so changing one
    /// leaves the other as it was.
    /// </summary>
    public static string PropIconPath = "PropIcon/";
    
    public static string NationIconPath = "Nation/";
    public static string CrossNationMissionPath = "CrossNationMission/";
    public static string CrossNationIslandPath = "Island/";
    public static string MedalIconPath = "Medal/";

    public static string BoxRewardItem = "BoxRewardItem";
    public static string BoxExplainItem = "BoxExplainItem";

    public static string PaopaoTip = "PaopaoTip";

    public static string AllGoodsItem = "AllGoodsItem";

    public static string ConsumeCaptainDetailItem = "ConsumeCaptainDetailItem";

    public static string GoodsDetailTip = "GoodsDetailTip";
    public static string GoodsDetailShipTip = "GoodsDetailShipTip";
    public static string AllGoodsDetailTip = "AllGoodsDetailTip";
    public static string SpellInfoTip = "SpellInfoTip";
    public static string CheckPlayerTip = "CheckPlayerTip";
    public static string CheckFleetTeam = "CheckFleetTeam";
    public static string FightPowerRankingTip = "FightPowerRankingTip";
    public static string MilitaryPlayerResourceTip = "MilitaryPlayerResourceTip";

    public static string PlotPanel = "PlotPanel";

    public static string PvpIconPath = "PVPIcon/";
    /// <summary>
    /// These three are bare names, not folder prefixes ending in a slash.
    /// </summary>
    public static string PvpIcon_PlayerIsland = "dao";
    public static string PvpIcon_ResourcesIsland = "haidao";
    public static string PvpIcon_Pirate = "w_chenchuan";

    public static string GuildPanel = "GuildPanel";
    public static string GuildItem = "GuildItem";
    public static string ContributionItem = "ContributionItem";
    public static string TechnologyItem = "TechnologyItem";
    public static string GuildProgressItem = "GuildProgressItem";
    public static string GuildGuankaGroupsItem = "GuildGuankaGroupsItem";

    public static string GuildGuankaPanel = "GuildGuankaPanel";
    public static string GuildGuankaMapItem = "GuildGuankaMapItem";
    public static string GuildGuankaEndPanel = "GuildGuankaEndPanel";
    public static string GuildGuankaEndShipItem = "GuildGuankaEndShipItem";
    public static string AdvancedShell = "AdvancedShell";
    public static string SelectShellItem = "SelectShellItem";
    public static string CardItem = "CardItem";
    public static string GuildGuankaRankItem = "GuildGuankaRankItem";
    public static string GuildGuankaProgressMemberItem = "GuildGuankaProgressMemberItem";
    public static string GuildGuankaMemberRewardItem = "GuildGuankaMemberRewardItem";

    public static string ResourceGuankaPanel = "ResourceGuankaPanel";
    /// <summary>
    /// The field spells Guanak, but the value spells ResourceGuankaEndPanel.
    /// </summary>
    public static string ResourceGuanakEndPanel = "ResourceGuankaEndPanel";

    public static string BuildingQueueItem = "BuildingQueueItem";

    public static string TipsBuildingMax = "TipsBuildingMax";

    public static string MonthCheckItem = "MonthCheckItem";

    public static string MonthCheckGroup = "27Activity";


    /// <summary>
    /// Localized text keyed by numeric id. Only InitConfigStaticString and
    /// InitConfigStaticStringUnchanged fill it, and each clears it first. Lookups in this class use
    /// the indexer, so an id that is absent throws KeyNotFoundException instead of giving null.
    /// </summary>
    public static Dictionary<int, string> ConfigString = new Dictionary<int, string>();

    //战术
    public static string CommandPanel = "CommandPanel";
    public static string CommandItem = "CommandItem";

    public static string ShiphouseCaptainItem = "ShiphouseCaptainItem";
    public static string OutPutShowItem = "OutPutShowItem";
    public static string TipsShowOutPut = "TipsShowOutPut";

    public static string BankGun = "BankGun";
    public static string ArchibaldGun = "ArchibaldGun";
    public static string RocketGun = "RocketGun";
    public static string EmptyGun = "EmptyGun";

    public static string Login_RussItem = "Login_RussItem";
    public static string Login_TaiwanItem = "Login_TaiwanItem";
    public static string Login_EFunItem = "Login_EFunItem";
    public static string Login_NewRussItem = "Login_NewRussItem";

    public static string CaptainExerciseAreaItem = "CaptainExerciseAreaItem";
    public static string CaptainExerciseRewardItem = "CaptainExerciseRewardItem";

    /// <summary>
    /// Has no examine-mode variant, unlike GuankaMapPath below.
    /// </summary>
    public static string GuankaMapBigPath = "GuanKaBigMap/";
    /// <summary>
    /// Like PlayerIconPath, this is recomputed on every read from AccountControl.isExamineMode:
    /// NewGuanKaMap/ in examine mode, GuanKaMap/ otherwise.
    /// </summary>
    public static string GuankaMapPath
    {
        get
        {
            return AccountControl.isExamineMode ? "NewGuanKaMap/" : "GuanKaMap/";
        }
    }


    public static string SceneLabelItem = "SceneLabelItem";
    public static string PropertyTextItem = "PropertyTextItem";
    public static string PlayerIconItem = "PlayerIconItem";
    public static string ClimbingPlayerRankItem = "ClimbingPlayerRankItem";
    public static string ClimbingShipItem = "ClimbingShipItem";
    public static string ClimbingBuffItem = "ClimbingBuffItem";
    /// <summary>
    /// 小奖励
    /// </summary>
    public static string ClimbingRewardItem = "ClimbingRewardItem";

    public static string ClimbingTowerPanel = "ClimbingTowerPanel";
    public static string ClimbingHomePanel = "ClimbingHomePanel";
    public static string ClimbingCheckCampPanel = "ClimbingCheckCampPanel";
    public static string ClimbingChampionPanel = "ClimbingChampionPanel";
	public static string RecruitChampionPanel = "RecruitChampionPanel";
    public static string ClimbingSelfWarshipsPanel = "ClimbingSelfWarshipsPanel";
    public static string ClimbingRankPanel = "ClimbingRankPanel";

    public static string CaptainExpPanel = "CaptainExpPanel";

    public static string TipPlayerLevelUp = "TipPlayerLevelUp";

    public static string Login_EuropeItem = "Login_EuropeItem";
    public static string FightBeAimItem = "FightBeAimItem";
    public static string SystemOptionPanel = "SystemOptionPanel";
    public static string OptionNoticePanel = "OptionNoticePanel";
    public static string LimitActivityPanel = "LimitActivityPanel";
    public static string ActiveRrewardPanel = "ActiveRrewardPanel";
    public static string LimitCaptainPanel = "LimitCaptainPanel";
    public static string LimitCaptainPanel_Russian = "LimitCaptainPanel_Russian";
    public static string LimitActivityButtonItem = "LimitActivityButtonItem";
    public static string LimitActivityItem = "LimitActivityItem";
    public static string FundLevelItem = "FundLevelItem";
    public static string LuckyTreasureButtonItem = "LuckyTreasureButtonItem";
    /// <summary>
    /// The value is LuckyWarpShipItem, which differs from the field name.
    /// </summary>
    public static string LuckyWarShipItem = "LuckyWarpShipItem";
    public static string LuckyOfficeItem = "LuckyOfficeItem";
    public static string LuckyItem = "LuckyItem";
    public static string LuckyResItem = "LuckyResItem";
    public static string LuckyNumItem = "LuckyNumItem";
    public static string LuckyOtherNumItem = "LuckyOtherNumItem";
    public static string MedalPanel = "MedalPanel";
    public static string AttendancePanel = "AttendancePanel";
    public static string ReconnectionTip = "ReconnectionTip";
    public static string GetNextDayRewardPanel = "GetNextDayRewardPanel";
    public static string LuckyTreasurePanel = "LuckyTreasurePanel";
    public static string ChongZhiItem = "ChongZhiItem";
    public static string ChongZhiIconPath = "ChongZhi/";
    public static string RankItem = "RankItem";
    public static string UINum = "UINum";
    public static string UIMiss = "UIMiss";
    public static string NoReconnectionTip = "NoReconnectionTip";
    public static string UpdateTip = "UpdateTip";
    public static string TestOverTip = "TestOverTip";
    public static string CaptainTip = "CaptainTip";
    public static string SurpassRankingTip = "SurpassRankingTip";
    public static string FireCaptainItem = "FireCaptainItem";
    public static string TipsAddItem = "TipsAddItem";
    public static string CatchCapOrSailorTip = "CatchCapOrSailorTip";
    public static string CaptainItem = "CaptainItem";
    public static string FireCaptainResultItem = "FireCaptainResultItem";
    public static string FireCaptainResultGoodsItem = "FireCaptainResultGoodsItem";
    public static string AnnounceItem = "AnnounceItem";
    public static string AnnounceTip = "AnnounceTip";
    public static string TipGetAnnounce = "TipGetAnnounce";
    public static string ServerBusyTip = "ServerBusyTip";
    public static string ClimbingTowerRewardItem = "ClimbingTowerRewardItem";
    public static string GuildWarRewardItem = "GuildWarRewardItem";
    public static string TipsFinishCleanOut = "TipsFinishCleanOut";
    public static string CurrencyOrItemLabel = "CurrencyOrItemLabel";
    public static string TipsSailorLvUp = "TipsSailorLvUp";
    public static string PurchaseFristRewardItem = "PurchaseFristRewardItem";
    public static string GameHelpTip = "GameHelpTip";
    public static string ShipBookItem = "ShipBookItem";
    public static string CaptainPromotePanel = "CaptainPromotePanel";
    public static string PromotionSucessTip = "PromotionSucessTip";
    public static string OpenSkillTip = "OpenSkillTip";
    public static string SevenDayRewardItem = "SevenDayRewardItem";
    public static string RegressionSevenDayRewardItem = "RegressionSevenDayRewardItem";
    public static string ActivityRewardItem = "ActivityRewardItem";
    public static string VipGiftItem = "VipGiftItem";
    public static string RewardItem = "RewardItem";
    public static string LuckyDrawTenItem = "LuckyDrawTenItem";
    public static string TimeToDimTip = "TimeToDimTip";
    public static string ExitFightTips = "ExitFightTips";
    public static string PauseFightTips = "PauseFightTips";
    public static string ShowSellAndUsePropTip = "ShowSellAndUsePropTip";
    public static string PromotionRankSucessTip = "PromotionRankSucessTip";
    public static string SpeedUpCardItem = "SpeedUpCardItem";
    public static string PagePoint = "PagePoint";
    public static string ArenaStoreItem = "ArenaStoreItem";
    public static string ActivityOpenItem = "ActivityOpenItem";
    public static string ActivityGrowUpOpenItem = "ActivityGrowUpOpenItem";
    public static string ResearchCostItem = "ResearchCostItem";
    public static string LimitCaptainPlayerItem = "LimitCaptainPlayerItem";
    public static string LimitCaptainRewardItem = "LimitCaptainRewardItem";
    public static string VersionErrorTip = "VersionErrorTip";
    public static string ChampionGamePanel = "ChampionGamePanel";
    public static string ChampionGameReadyPanel = "ChampionGameReadyPanel";
    public static string ChampionGameReportPanel = "ChampionGameReportPanel";
    public static string ChampionGameReport2Panel = "ChampionGameReport2Panel";
    public static string ChampionGameRankPanel = "ChampionGameRankPanel";
    public static string ChampionGameGuildPlayerPanel = "ChampionGameGuildPlayerPanel";
    public static string ChampionGameFightRecordPanel = "ChampionGameFightRecordPanel";
    public static string ChampionGameChangeShipTeamPanel = "ChampionGameChangeShipTeamPanel";
    public static string CrossServerWarPanel = "CrossServerWarPanel";
    public static string CrossServerRankPanel = "CrossServerRankPanel";
    public static string CrossServerBattleFieldPanel = "CrossServerBattleFieldPanel";
    public static string ChampionGameGuildItem = "ChampionGameGuildItem";
    public static string ChampionGamePlayerItem = "ChampionGamePlayerItem";
    public static string ChampionGameShipItem = "ChampionGameShipItem";
    public static string ChampionGameRecoveryHPItem = "ChampionGameRecoveryHPItem";
    public static string ChampionGameCurrencyOrItem = "ChampionGameCurrencyOrItem";
    public static string ChampionGameGuildPlayerItem = "ChampionGameGuildPlayerItem";
    public static string ChampionGameChangeShipItem = "ChampionGameChangeShipItem";
    public static string ChampionGameChangeMyShipItem = "ChampionGameChangeMyShipItem";
    public static string ChampionGameRankItem = "ChampionGameRankItem";
    public static string ChampionGameRewardItem = "ChampionGameRewardItem";
    public static string GuildWarPanel = "GuildWarPanel";
    public static string GuildWarIslandItem = "GuildWarIslandItem";
    public static string GuildWarIconPath = "GuildWar/";
    public static string GuildAttackIndexItem = "GuildAttackIndexItem";
    public static string GuildWarPlayerItem = "GuildWarPlayerItem";
    public static string GuildWarDetailPanel = "GuildWarDetailPanel";
    public static string GuildWarReadyPanel = "GuildWarReadyPanel";
    public static string GuildWarShipItem = "GuildWarShipItem";
    public static string GuildWarChangeShipTeamPanel = "GuildWarChangeShipTeamPanel";
    public static string GuildWarChangeShipItem = "GuildWarChangeShipItem";
    public static string GuildWarChangeMyShipItem = "GuildWarChangeMyShipItem";
    public static string GuildWarRepairPanel = "GuildWarRepairPanel";
    public static string GuildWarRepairShipItem = "GuildWarRepairShipItem";
    public static string GuildWarGTGRecordItem = "GuildWarGTGRecordItem";
    public static string GuildWarGDefenseRecordPanel = "GuildWarGDefenseRecordPanel";
    public static string GuildWarPDefenseRecordItem = "GuildWarPDefenseRecordItem";
    public static string GuildWarPDefenseRecordPanel = "GuildWarPDefenseRecordPanel";
    public static string GuildWarFightRecordPanel = "GuildWarFightRecordPanel";
    public static string GuildWarRankPanel = "GuildWarRankPanel";
    public static string GuildWarRankItem = "GuildWarRankItem";
    public static string GuildWarIslandBgItem = "GuildWarIslandBgItem";
    public static string ChampionGameRecoveryHPTip = "ChampionGameRecoveryHPTip";
    public static string GuildWarFightReportTip = "GuildWarFightReportTip";
    public static string MedalGroupItem = "MedalGroupItem";
    public static string TransferMemberItem = "TransferMemberItem";
    public static string WarPlayerRankInfoItem = "WarPlayerRankInfoItem";
    public static string CrossServerRankPlayerItem = "CrossServerRankPlayerItem";
    public static string CrossServerChatItem = "CrossServerChatItem";
    public static string OperationResultTip = "OperationResultTip";
    public static string ShareMissionPanel = "ShareMissionPanel";
    public static string ShareMissionItem = "ShareMissionItem";
    public static string PurchaseFristPanel = "PurchaseFristPanel";
    public static string LuckyDrawItem = "LuckyDrawItem";
    public static string LuckyDrawPanel = "LuckyDrawPanel";
    public static string LimitShopGoodsItem = "LimitShopGoodsItem";
    public static string TiroButtonItem = "TiroButtonItem";
    public static string LimitVipDayGiftItem = "LimitVipDayGiftItem";
    public static string LimitVipWeekGiftItem = "LimitVipWeekGiftItem";
    public static string SpringFestivalItem = "SpringFestivalItem";
    public static string TiroPanel = "TiroPanel";
    public static string PurchaseLotteryGradeItem = "PurchaseLotteryGradeItem";
    public static string PurchaseLotteryDataItem = "PurchaseLotteryDataItem";
    public static string ShopGoodsPayItemTip = "ShopGoodsPayItemTip";
    public static string FightResultSweepItem = "FightResultSweepItem";
    public static string SweepItem = "SweepItem";
    public static string SweepPropItem = "SweepPropItem";
    public static string TipsVkInviteFriend = "TipsVkInviteFriend";
    public static string VkInviteFriendItem = "VkInviteFriendItem";
    public static string BuffVauleItem = "BuffVauleItem";
    public static string CanAddBuffVauleItem = "CanAddBuffVauleItem";
    public static string ScoreShopGoodsItem = "ScoreShopGoodsItem";
    public static string FriendGoodsItem = "FriendGoodsItem";
    public static string FriendShopPanel = "FriendShopPanel";
    public static string CommentTip = "CommentTip";
    public static string CommentTip2 = "CommentTip2";
    public static string NotificationPanel = "NotificationPanel";
    public static string NotificationItem = "NotificationItem";
    public static string LimitBuyPanel = "LimitBuyPanel";
    public static string LimitBuyRewardItem = "LimitBuyRewardItem";
    public static string LimitBuyItem = "LimitBuyItem";
    public static string CrossNationWarBattleReportPanel = "CrossNationWarBattleReportPanel";
    public static string CrossNationUnionWarPanel = "CrossNationUnionWarPanel";
    public static string CrossNationIslandDetailPanel = "CrossNationIslandDetailPanel";
    public static string CrossNationUnionWarRankPanel = "CrossNationUnionWarRankPanel";
    public static string CrossNationUnionWarMissionPanel = "CrossNationUnionWarMissionPanel";
    public static string CrossNationUnionMemberItem = "CrossNationUnionMemberItem";
    public static string CrossNationUnionWarMissionItem = "CrossNationUnionWarMissionItem";
    public static string YuYanItem = "YuYanItem";
    public static string WarShipSoulItem = "WarShipSoulItem";
    public static string WarShipSoulInfoPath = "WarShipSoul/";
    public static string WarShipSoulNeedItem = "WarShipSoulNeedItem";
    /// <summary>
    /// These three values carry a PRE_ prefix that the field names do not have.
    /// </summary>
    public static string StoredValueRanking = "PRE_StoredValueRanking";
    public static string StoredValueItem = "PRE_StoredValueItem";
    public static string StoredItemObj = "PRE_StoredItemContent";
    public static string FacebookFansTip = "FacebookFansTip";
    /// <summary>
    /// The value begins in lower case and ends in Tip, unlike the field name.
    /// </summary>
    public static string BatchFireSailorReward = "batchFireSailorTip";
    public static string LanguageItem = "LanguageItem";
    public static string CaptainFateGroup = "CaptainFateGroup";
    public static string CaptainFatePanel = "CaptainFatePanel";
    public static string CaptainFateAddItem = "CaptainFateAddItem";
    public static string MilitaryRankItem = "MilitaryRankItem";
    public static string AwakenChallengePanel = "AwakenChallengePanel";
    public static string AwakenChallengeRewardItem = "AwakenChallengeRewardItem";
    /// <summary>
    /// The value is AwakenStoreItem, not a name derived from the field.
    /// </summary>
    public static string AwakenChallengeExchangeItem = "AwakenStoreItem";
    public static string AwakenChallengeBalancePanel = "AwakenChallengeBalancePanel";
    public static string AwakenChallengeRebornTip = "AwakenChallengeRebornTip";
    public static string AwakenChallengeFleetBackGroundIcon = "BackGroundIcon/";
    public static string SelectWarshipEquipTip = "SelectWarshipEquipTip";
    public static string WarshipEquipUpgradePanel = "WarshipEquipUpgradePanel";
    public static string WarshipEquipItem = "WarshipEquipItem";
    public static string SelectEquipmentItem = "SelectEquipmentItem";
    public static string SuitEquipmentItem = "SuitEquipmentItem";
    public static string EquipmentPropertyItem = "EquipmentPropertyItem";
    public static string EquipmentUpStarItem = "EquipmentUpStarItem";
    public static string BuyEquipmentLvUpItemTip = "BuyEquipmentLvUpItemTip";
    public static string EquipmentUpStarSucessTip = "EquipmentUpStarSucessTip";
    public static string ComposeSucessTip = "ComposeSucessTip";
    public static string SameEquipmentTip = "SameEquipmentTip";

    /// <summary>
    /// The explicit numbers keep each member's value fixed if members are reordered. GetColorString
    /// has cases for only some members; the rest, white among them, get its default tag.
    /// </summary>
    public enum e_color
    {
        green = 0,
        red = 1,
        purple = 2,
        brown = 3,
        white = 4,
        black = 5,
        purple_chat = 6,
        blue = 7,
        yellow = 8,
        Orange = 9,
    } 

    /// <summary>
    /// Row shape for Data/string and Data/stringUnchanged. An instance is handed to XmlHelper as a
    /// template, and each returned entry is cast back to this type to read id and str.
    /// </summary>
    private class ConfigStringInfo
    {
        public int id;
        public string str;
    } 

    /// <summary>
    /// 从本地资源读取版本号及服务器地址
    /// </summary>
    public static string GetResourcesVersion()
    {
        // A synchronous load, unlike LoadConfig. It gives null when no asset exists at
        // Data/config; the method then returns the empty string and leaves the URLs and interfaces
        // unchanged.
        Object configAsset = Resources.Load(ConfigFileName);
        if (configAsset != null)
        {
            // An asset that is not a TextAsset makes textAsset null, and the bytes read below then
            // throws NullReferenceException.
            TextAsset textAsset = configAsset as TextAsset;
            XmlDocument configXml = new XmlDocument();
            // A null XmlResolver stops the parser from fetching any external entity or DTD that
            // the document names.
            configXml.XmlResolver = null;
            MemoryStream stream = new MemoryStream(textAsset.bytes);
            // detectEncodingFromByteOrderMarks is true, so a UTF-8 or UTF-16 byte order mark picks
            // the decoding and is consumed instead of reaching LoadXml as a stray character.
            StreamReader reader = new StreamReader(stream, true);
            string content = reader.ReadToEnd();
            reader.Close();
            stream.Close();
            configXml.LoadXml(content);
            // SelectSingleNode returns null for a path that is absent, so a config missing any of
            // these seven nodes throws here, and any static already assigned above the failing
            // line keeps its new value.
            string major = configXml.SelectSingleNode("root/Configration/Connnection/Version1").InnerText;
            string minor = configXml.SelectSingleNode("root/Configration/Connnection/Version2").InnerText;
            string build = configXml.SelectSingleNode("root/Configration/Connnection/Version3").InnerText;
            // These four assignments change shared statics as a side effect; the three version
            // parts only go into the return value.
            LoginServerURL = configXml.SelectSingleNode("root/Configration/Connnection/LoginServerURL").InnerText;
            FileServerURL = configXml.SelectSingleNode("root/Configration/Connnection/FileServerURL").InnerText;
            LoginInterface = configXml.SelectSingleNode("root/Configration/Connnection/LoginInterface").InnerText;
            RegistInterface = configXml.SelectSingleNode("root/Configration/Connnection/RegistInterface").InnerText;
            // Joins the parts with dots in Version1, Version2, Version3 order: node texts 1, 4 and
            // 12 give 1.4.12.
            return major + "." + minor + "." + build;
        }
        return string.Empty;
    }

    public static string GetWP8ResourceVersion()
    {
        Object configAsset = Resources.Load(ConfigFileName);
        return string.Empty;
    }

    /// <summary>
    /// 配置XML文件读取
    /// </summary>
    public static IEnumerator LoadConfig()
    {
        // Nothing in this iterator runs until the returned enumerator is driven, for example by
        // StartCoroutine. XmlHelper is a shared singleton, and its xml field is read after the
        // load below.
        XmlHelper helper = XmlHelper.GetInstance();
        // Yielding the started coroutine makes this method wait for the whole load before
        // helper.xml is read on the next line.
        yield return GameManager.GetInstance().StartCoroutine(helper.LoadXml(ConfigFileName));
        XmlDocument configXml = helper.xml;
        // Same node paths as GetResourcesVersion, but the values are stored in the fields, and the
        // URLs and interfaces are not touched.
        Version1 = configXml.SelectSingleNode("root/Configration/Connnection/Version1").InnerText;
        Version2 = configXml.SelectSingleNode("root/Configration/Connnection/Version2").InnerText;
        Version3 = configXml.SelectSingleNode("root/Configration/Connnection/Version3").InnerText;
        // LoadSystemInfo starts only after the three versions are set, so a caller that waits for
        // LoadConfig to finish also has AppName.
        yield return GameManager.GetInstance().StartCoroutine(LoadSystemInfo());
    }

    /// <summary>
    /// 系统信息XML文件读取
    /// </summary>
    public static IEnumerator LoadSystemInfo()
    {
        // Same singleton and pattern as LoadConfig. A missing AppName node makes SelectSingleNode
        // return null, and the InnerText read then throws.
        XmlHelper helper = XmlHelper.GetInstance();
        yield return GameManager.GetInstance().StartCoroutine(helper.LoadXml(SysteminfoFileName));
        XmlDocument systemXml = helper.xml;
        AppName = systemXml.SelectSingleNode("root/Configration/AppName").InnerText;
    }

    /// <summary>
    /// Wraps the text in the opening tag from GetColorString and the NGUI closing tag [-]: Win with
    /// e_color.red becomes [d20000]Win[-].
    /// </summary>
    public static string GetStringWhithColor(string str, e_color color)
    {
        string colorString = null;

        colorString = GetColorString(color);
        str = colorString + str + "[-]";

        return str;
    }
    /// <summary>
    /// 初始化静态字符串
    /// </summary>
    public static IEnumerator InitConfigStaticString()
    {
        // The instance only tells XmlHelper which row type to build; its own fields are never read
        // here.
        ConfigStringInfo strinfo = new ConfigStringInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(strinfo, "Data/string", true)); 
        // The table is cleared only after the load has finished, so readers see the old contents
        // until then. Anything added earlier, including by InitConfigStaticStringUnchanged, is
        // discarded.
        ConfigString.Clear();

        // The rows come from alList on the shared XmlHelper singleton, read straight after the
        // load that filled it. Each entry is cast with as, so an entry of another type would be
        // null and throw on the id read.
        List<object> datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            // For a repeated id the first row's text stays and an error naming the id is logged:
            // rows with ids 7, 8, 7 leave the first two in the table.
            if (!ConfigString.ContainsKey((datas[i] as ConfigStringInfo).id))
            {
                ConfigString.Add((datas[i] as ConfigStringInfo).id, (datas[i] as ConfigStringInfo).str);
            }
            else
            {
                Debug.LogError("String XML Id Same,id=" + (datas[i] as ConfigStringInfo).id);
            }
        }
    }
   
    /// <summary>
    /// 初始化静态字符串
    /// </summary>
    public static IEnumerator InitConfigStaticStringUnchanged()
    {
        ConfigStringInfo strinfo = new ConfigStringInfo();
        // Same flow as InitConfigStaticString, but reading Data/stringUnchanged, and repeated ids
        // are skipped without logging.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(strinfo, "Data/stringUnchanged", true));
        // Because both loaders clear the table, whichever runs last decides its whole content; ids
        // found only in the other file are then missing from lookups.
        ConfigString.Clear();

        List<object> datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            if (!ConfigString.ContainsKey((datas[i] as ConfigStringInfo).id))
            {
                ConfigString.Add((datas[i] as ConfigStringInfo).id, (datas[i] as ConfigStringInfo).str);
            }
        }
    }
    /// <summary>
    /// 按照颜色枚举生成颜色字符串
    /// </summary>
    public static string GetColorString(e_color color)
    {
        // Returns a bracketed hex tag for use in NGUI text. A member without its own case, or any
        // value outside the enum, falls to [FFFFFF].
        string colorString = null;
        switch (color)
        {
            case e_color.brown:
                colorString = "[3e1c0f]";//棕色
                break;
            case e_color.purple:
                colorString = "[b652fc]";//紫色
                break;
            case e_color.red:
                colorString = "[d20000]";//红色
                break;
            case e_color.green:
                colorString = "[00ff00]";//绿色
                break;
            case e_color.blue:
                colorString = "[4ac1ff]";//蓝色
                break;
            case e_color.yellow:
                colorString = "[ffde00]";//黄色
                break;
            case e_color.Orange:
                colorString = "[ff5d0d]";//橙色
                break;
            default:
                colorString = "[FFFFFF]";//白色
                break;
        }
        return colorString;
    }
    /// <summary>
    /// 获得在对话框前的频道名
    /// </summary>
    public static string GetChannelNameWithStyle(ChatPool.e_ChannelStyle style)
    {
        // Reads ConfigString through the indexer, so it throws KeyNotFoundException if the table
        // is not loaded or lacks id 2, 3 or 5.
        string name = null;
        switch (style)
        {
            case ChatPool.e_ChannelStyle.All:
                name = ConfigString[2];
                break;
            case ChatPool.e_ChannelStyle.Guild:
                name = ConfigString[5];
                break;
            case ChatPool.e_ChannelStyle.Private:
                name = ConfigString[3];
                break;
            case ChatPool.e_ChannelStyle.Team:
                // Team and World reuse id 2, so they show the same text as All.
                name = ConfigString[2];
                break;
            case ChatPool.e_ChannelStyle.World:
                name = ConfigString[2];
                break;
            default:
                // Any other style logs an error and returns null.
                Debug.LogError("no name");
                break;

        }

        return name;
    }
    /// <summary>
    /// 根据等级获得颜色
    /// </summary>
    public static string GetColorFormLv(int LV)
    {
        // Levels 0 to 5 map to tags, and anything else returns null. Concatenating null in C# adds
        // nothing, so text built with an out-of-range level simply has no color tag.
        switch (LV)
        {
            case 0:
                return "[00ff00]";
            case 1:
                return "[00ccff]";
            case 2:
                return "[ae00ff]";
            case 3:
                return "[ff8f17]";
            case 4:
                return "[ff3c00]";
            case 5:
                return "[ffff00]";
            default:
                break;
        }
        return null;
    }
    /// <summary>
    /// 根据等级获得颜色
    /// </summary>
    public static string GetColorNotShip(int LV)
    {
        // For levels 1 to 3 this returns what GetColorFormLv returns one level lower; level 0 gets
        // [ffffff], and values outside 0 to 5 return null.
        switch (LV)
        {
            case 0:
                return "[ffffff]";
            case 1:
                return "[00ff00]";
            case 2:
                return "[00ccff]";
            case 3:
                return "[ae00ff]";
            case 4:
                return "[ff8a00]";
            case 5:
                return "[ffff00]";
            default:
                break;
        }
        return null;
    }
     /// <summary>
    /// 根据等级获得颜色
    /// </summary>
    public static Color GetShipColor(int LV)
    {
        // Gives the same colors as the GetColorFormLv tags for each level, as floats from 0 to 1:
        // tag 00ccff for level 1 becomes 0xcc = 204, and 204 / 255 = 0.8 on green.
        switch (LV)
        {
            case 0:
                return new Color(0f/255, 255f/255, 0f/255);
            case 1:
                return new Color(0f, 0.8f, 1f);
            case 2:
                return new Color(0.68f, 0f, 1f);
            case 3:
                return new Color(1f, 0.56f, 0.09f);
            case 4:
                return new Color(1f, 0.24f, 0f);
            case 5:
                // 255 / 255 is integer division and gives exactly 1, so the mix of int and float
                // arguments still yields (1, 1, 0).
                return new Color(255 / 255, 255f/ 255, 0f / 255);
            default:
                break;
        }
        // Levels outside 0 to 5 fall back to (1, 1, 1), since each 255 / 255 is integer 1.
        return new Color(255 / 255, 255 / 255, 255 / 255);
    }

    /// <summary>
    /// 等级颜色 中的 NGUI 颜色
    /// </summary>
    public static Color GetColor(int LV)
    {
        // Level 0 gives 153 / 255 = 0.6 on every channel. Level 1 gives (1, 1, 1), the same as the
        // out-of-range fallback, so the two look alike.
        switch (LV)
        {
            case 0:
                return new Color(153f / 255, 153f / 255, 153f / 255);
            case 1:
                return new Color(255f / 255, 255.0f / 255, 255f / 255);
            case 2:
                // 0 / 255 is integer 0, so this is (0, 1, 0).
                return new Color(0 / 255, 255f / 255,0f / 255);
            case 3:
                return new Color(0f, 0.8f, 1f);
            case 4:
                return new Color(0.68f, 0f, 1f);
            case 5:
                return new Color(1f, 0.54f, 0f);
            default:
                break;
        }
        return new Color(255 / 255,255 / 255, 255 / 255);
    }


    /// <summary>
    /// For levels 1 to 3 this returns what GetColor returns one level higher: 1 gives (0, 1, 0), 2
    /// gives (0, 0.8, 1), 3 gives (0.68, 0, 1). Level 0 and out-of-range values give (1, 1, 1), and
    /// levels 4 and 5 have their own values.
    /// </summary>
    public static Color GetBorderColor(int LV)
    {
        switch (LV)
        {
            case 0:
                return new Color(255f / 255, 255f / 255, 255f / 255);
            case 1:
                // Integer divisions: 0 / 255 is 0 and 255 / 255 is 1.
                return new Color(0 / 255,255 / 255,0 / 255);
            case 2:
                return new Color(0f, 0.8f, 1f);
            case 3:
                return new Color(0.68f, 0f, 1f);
            case 4:
                return new Color(1f, 0.39f, 0.08f);
            case 5:
                return new Color(255 / 255,255 / 255,0 / 255);
            default:
                break;
        }
        return new Color(255 / 255,255 / 255, 255 / 255);
    }

    /// <summary>
    /// Delegates to GetShipColor, so the two always return the same color; making them differ needs
    /// a table of its own here.
    /// </summary>
    public static Color GetDrawMapColor(int LV)
    {
        return GetShipColor(LV);
    }

    /// <summary>
    /// Quality 1 to 5 picks the d, c, b, a, s suffix, and any other quality, 0 included, gets the d
    /// sprite, the same as quality 1. isCaptain chooses between the kuang and haiyuan sprite
    /// families.
    /// </summary>
    public static string GetBorderSpriteName(int quality, bool isCaptain = true)
    {
        if (isCaptain)
        {
            switch (quality)
            {
                case 1:
                    return "junxiao_kuang_d";
                case 2:
                    return "junxiao_kuang_c";
                case 3:
                    return "junxiao_kuang_b";
                case 4:
                    return "junxiao_kuang_a";
                case 5:
                    return "junxiao_kuang_s";
                default:
                    return "junxiao_kuang_d";
            }
        }
        else
        {
            switch (quality)
            {
                case 1:
                    return "junxiao_haiyuan_d";
                case 2:
                    return "junxiao_haiyuan_c";
                case 3:
                    return "junxiao_haiyuan_b";
                case 4:
                    return "junxiao_haiyuan_a";
                case 5:
                    return "junxiao_haiyuan_s";
                default:
                    return "junxiao_haiyuan_d";
            }
        }
    }

    /// <summary>
    /// isNoLv is checked first and overrides lv. Otherwise level n in 0 to 5 gives suffix n + 1 (3
    /// gives chuanwu_bys_4), and any other level shares the isNoLv sprite chuanwu_bys_0.
    /// </summary>
    public static string GetShipBorderName(int lv, bool isNoLv = false)
    {
        if (isNoLv)
            return "chuanwu_bys_0";
        switch (lv)
        {
            case 0:
                return "chuanwu_bys_1";
            case 1:
                return "chuanwu_bys_2";
            case 2:
                return "chuanwu_bys_3";
            case 3:
                return "chuanwu_bys_4";
            case 4:
                return "chuanwu_bys_5";
            case 5:
                return "chuanwu_bys_6";
            default:
                break;
        }

        return "chuanwu_bys_0";
    }

    /// <summary>
    /// 等级颜色 中的 NGUI 颜色
    /// </summary>
    public static string GetCaptainColor(int LV)
    {
        // Numbering starts at 1: levels 1 to 5 return what GetColorNotShip returns for 0 to 4, and
        // level 0 or any other value returns null.
        switch (LV)
        {
            case 1:
                return "[ffffff]";
            case 2:
                return "[00ff00]";
            case 3:
                return "[00ccff]";
            case 4:
                return "[ae00ff]";
            case 5:
                return "[ff8a00]";
            default:
                break;
        }
        return null;
    }


    public static string GetActivityBorderSpriteName(int quality)
    {
        // The numbering runs backward: quality q in 0 to 5 gives huodong_ysgz_(6 - q), so 2 gives
        // _4. Any other value gets _5, the same as quality 1.
        switch (quality)
        {
            case 0:
                return "huodong_ysgz_6";
            case 1:
                return "huodong_ysgz_5";
            case 2:
                return "huodong_ysgz_4";
            case 3:
                return "huodong_ysgz_3";
            case 4:
                return "huodong_ysgz_2";
            case 5:
                return "huodong_ysgz_1";
            default:
                break;
        }

        return "huodong_ysgz_5";
    }

    public static string GetActivityBorderSpriteNameNoShip(int quality)
    {
        // Quality 1 to 4 gives suffix 8 - q (7 down to 4), but quality 5 jumps to _1. Quality 0
        // and any other value get _5.
        switch (quality)
        {
            case 1:
                return "huodong_ysgz_7";
            case 2:
                return "huodong_ysgz_6";
            case 3:
                return "huodong_ysgz_5";
            case 4:
                return "huodong_ysgz_4";
            case 5:
                return "huodong_ysgz_1";
            default:
                break;
        }

        return "huodong_ysgz_5";
    }

    /// <summary>
    /// 获取品质图片
    /// </summary>
    public static string GetQualityForSpriteName(int quality)
    {

        // Quality q in 1 to 7 gives ty_yansebian_q; any other value, 0 included, falls back to the
        // quality 1 sprite.
        switch (quality)
        {
            case 1:
                return "ty_yansebian_1";
            case 2:
                return "ty_yansebian_2";
            case 3:
                return "ty_yansebian_3";
            case 4:
                return "ty_yansebian_4";
            case 5:
                return "ty_yansebian_5";
            case 6:
                return "ty_yansebian_6";
            case 7:
                return "ty_yansebian_7";
            default:
                return "ty_yansebian_1";
        }
    }

    public static string GetQualityBorderSpriteName(object obj)
    {
        string name = string.Empty;
        // Types are tested in order with is, which is false for null, so null or a type not listed
        // returns the empty string. A WarshipInfo is graded by its lv, and every Currency gets the
        // quality 3 sprite.
        if (obj is BackpackInfo)
        {
            name = GetQualityForSpriteName((obj as BackpackInfo).quality);
        }
        else if (obj is SailorInfo)
        {
            name = GetQualityForSpriteName((obj as SailorInfo).quality);
        }
        else if (obj is OfficerInfo)
        {
            name = GetQualityForSpriteName((obj as OfficerInfo).quality);
        }
        else if (obj is WarshipInfo)
        {
            name = GetQualityForSpriteName((obj as WarshipInfo).lv);
        }
        else if (obj is Currency)
        {
            name = GetQualityForSpriteName(3);
        }
        return name;
    }
    /// <summary>
    /// 获得灰色
    /// </summary>
    public static Color GetColorOfGray()
    {
        return new Color(0f / 255, 255f / 255, 255 / 255);
    }

    /// <summary>
    /// 获得md5加密过后的 buffer
    /// </summary>
    public static byte[] GetMd5Buffer(ByteBuffer buffer)
    {
        System.Security.Cryptography.MD5 MD5Instance = new System.Security.Cryptography.MD5CryptoServiceProvider();
      

        // Saves the position so it can be put back once the key appended below has been hashed.
        ushort oldcurrent = buffer.GetCurrent();
        // The key is appended as UTF-8 bytes after the payload, so the digest covers payload plus
        // key. AccountControl.key must not be null, because Encoding.GetBytes throws
        // ArgumentNullException on a null string.
        buffer.WriteByteArray(System.Text.Encoding.UTF8.GetBytes(AccountControl.key));
        
        string m ="";
        for (int i = 0; i < buffer.GetData().Length; i++)
        {
            m += "_" + buffer.GetData()[i];
        }

        // Hashes only the bytes from index 0 up to the position reported after the key write, not
        // the whole backing array.
        byte[] result = MD5Instance.ComputeHash(buffer.GetData(), 0, buffer.GetCurrent());
        string md1 = string.Empty;
        for (int i = 0; i < result.Length; i++)
        { 
            md1 += "_" + result[i];
        }
        // Resetting to oldcurrent makes GetCurrent report the pre-key position again, so the
        // caller's payload length is unchanged; the 16-byte MD5 digest is returned separately.
        buffer.SetCurrent(oldcurrent);//回退

        return result;
    }

   public static string GetPropertyNameById(int id)
   {
       // The int is first cast to byte, which keeps only the low 8 bits in the default unchecked
       // context, so 257 is treated as 1. Listed types need ConfigString ids 147 to 152 to be
       // loaded; other values return the empty string.
       switch ((FightPropertyType)(byte)id)
       {
           case FightPropertyType.atk: 
               return Config.ConfigString[147];   //攻击力
           case FightPropertyType.healthVolume: 
               return Config.ConfigString[150];  //血量
           case FightPropertyType.hit:
              return Config.ConfigString[149]; //命中值
           case FightPropertyType.dodge:
                  return Config.ConfigString[152];//闪避值
           case FightPropertyType.crit:
                  return Config.ConfigString[148];//暴击值
           case FightPropertyType.resistCrit:
                  return Config.ConfigString[151];//抗暴击值
           default: return string.Empty;
       }
   }


   public static int GetWarshipPieceId(byte star)
   {
       // Stars 0 to 5 give 2301 + star, so 3 gives 2304; anything above 5 is capped at 2306.
       switch (star)
       {
           case 0:
               return 2301; 
           case 1:
              return 2302;  
           case 2:
               return 2303; 
           case 3:
               return 2304;  
           case 4:
               return 2305; 
           case 5:
               return 2306;
           default:
              return 2306; 
       }
   }

    public static string GetPlatform()
    {
        // A constant string that does not depend on the platform the game runs on.
        return "2";
    }

    public static string GetLanguageFilePath(string filePath)
    {
        // Only the last path segment is kept: Data/string gives endStr string. A path with no
        // slash leaves endStr empty, and the method then returns filePath unchanged.
        string[] strs = filePath.Split('/');
        string endStr = string.Empty;
        if (strs.Length > 1)
        {
            endStr = strs[strs.Length - 1];
        }
        string name = string.Empty;
        // In examine mode name is set, but the whole language branch below is skipped, so filePath
        // comes back exactly as given.
        if (AccountControl.isExamineMode)
        {
            name = "Examine";
        }
        else
        {
            // Test builds seed the language from ChosePlatformController.yuyanStr, other builds
            // from the device language. Both check the name against LanguagePool, fall back to its
            // default entry's name, and save the result as CurLanguage.
            if (ChosePlatformController.IsTest)
            {
                // The lookup runs only when CurLanguage is missing or empty; a language already
                // saved is kept as it is.
                name = PlayerPrefs.GetString("CurLanguage", string.Empty);
                if (string.IsNullOrEmpty(name))
                {
                    name = ChosePlatformController.yuyanStr;
                    LanguageData data = LanguagePool.GetLanguageData(name);
                    if (data == null)
                    {
                        data = LanguagePool.GetDefultLanguage();
                        name = data.name;
                    }
                    PlayerPrefs.SetString("CurLanguage", name);
                }
                // Read again after the possible save, so name always equals the stored value.
                name = PlayerPrefs.GetString("CurLanguage", string.Empty);
            }
            else
            {
                name = PlayerPrefs.GetString("CurLanguage", string.Empty);
                if (string.IsNullOrEmpty(name))
                {
                    // The name of Application.systemLanguage, such as English, becomes the
                    // LanguagePool key.
                    name = GetSystemLanguage();

                    LanguageData data = LanguagePool.GetLanguageData(name);
                    if (data == null)
                    {
                        data = LanguagePool.GetDefultLanguage();
                        name = data.name;
                    }
                    PlayerPrefs.SetString("CurLanguage", name);
                }
                name = PlayerPrefs.GetString("CurLanguage", string.Empty);
            }

            if (!string.IsNullOrEmpty(name))
            {
                // Writes back the name already stored in CurLanguage.
                PlayerPrefs.SetString("CurLanguage", name);
 
                if (!string.IsNullOrEmpty(endStr))
                {
                    // The stored name must still resolve in LanguagePool at this point, because a
                    // null result would throw when isDefult is read.
                    LanguageData data = LanguagePool.GetLanguageData(name);

                    // When isDefult is 1 the bare last segment is returned, so Data/string becomes
                    // string. Any other language is placed under LanguagePath, so English gives
                    // Language/English/string.
                    if (data.isDefult == 1)
                    {
                       return endStr;
                    }
                    else
                    {
                       return LanguagePath + name + "/" + endStr;
                    }
                }
            }
            
        }
        return filePath;
    }

    public static string GetSystemLanguage()
    { 
        // Returns the enum member's name, so SystemLanguage.ChineseSimplified gives
        // ChineseSimplified; that exact text is the key GetLanguageFilePath looks up in
        // LanguagePool.
        SystemLanguage l = Application.systemLanguage;

        return l.ToString();

    } 
    public static string GetEqupmentPartName(int part)
    {
        // Casts any int to the enum without a range check; a value with no matching case returns
        // the empty string.
        return GetEqupmentPartName((WarshipEquipPartType)part);
    }

    public static string GetEqupmentPartName(WarshipEquipPartType type)
    {
        // Each part reads a fixed ConfigString id, so the table must be loaded first. The ids do
        // not follow enum order: COMMON parts use 11067 to 11069, WARSHIP parts 11065 and 11066,
        // and CV parts 11074 and 11075.
        switch (type)
        {
                case WarshipEquipPartType.PART_COMMON_1: return Config.ConfigString[11067];
                case WarshipEquipPartType.PART_COMMON_2: return Config.ConfigString[11068];
                case WarshipEquipPartType.PART_COMMON_3: return Config.ConfigString[11069];
                case WarshipEquipPartType.PART_WARSHIP_1: return Config.ConfigString[11065];
                case WarshipEquipPartType.PART_WARSHIP_2: return Config.ConfigString[11066];
                case WarshipEquipPartType.PART_CV_1: return Config.ConfigString[11074];
                case WarshipEquipPartType.PART_CV_2: return Config.ConfigString[11075];

            default: return string.Empty;
        }
    }

    /// <summary>
    /// 获得C与SSS的tip认证Sprite
    /// </summary>
    public static string GetTinyTypeSprite(int typeId)
    {
        // Casts without a range check, like GetEqupmentPartName; values with no case return the
        // empty string.
        return GetTinyTypeSprite((EquipmentTinyType)typeId);
    }

    public static string GetTinyTypeSprite(EquipmentTinyType type)
    {
        switch (type)
        {
            case EquipmentTinyType.C: return "chuanku_zb_c";
            case EquipmentTinyType.B: return "chuanku_zb_b";
            case EquipmentTinyType.A: return "chuanku_zb_a";
            case EquipmentTinyType.A_PLUS: return "chuanku_zb_a2";
            case EquipmentTinyType.S: return "chuanku_zb_s";
            case EquipmentTinyType.S_PLUS: return "chuanku_zb_s2";
            // SS and SS2 fall through to the same sprite, chuanku_zb_s3.
            case EquipmentTinyType.SS:
            case EquipmentTinyType.SS2: return "chuanku_zb_s3";
            default: return string.Empty;
        }
    }
}
