/// <summary>
/// Holds fixed numbers and names for the tutorial guides: int guide ids, player-level thresholds,
/// ushort hero ids, short parameter keys and string keys for unlock effects and hints. All of them
/// are const, so each value is copied into every use at compile time, and a change reaches calling
/// code only once that code is rebuilt.
/// </summary>
public class GuideParam
{
	// 引导常量
	
	//ok 战斗-1
	public const int FIRST_LEVEL = 101;						// 虚拟摇杆
	public const int AUTO_FIGHT_LEVEL = 102;                    // 一键战斗
	public const int THIRD_LEVEL = 103;                     // 战斗(到选择武宿位置停止)
	public const int FOURTH_LEVEL = 104;                    // 清理背包按钮
	public const int FIVETH_LEVEL = 105;                    // 消耗品栏
	public const int SIXTH_LEVEL = 106;                     // 联系客服
	public const int SPECIAL_LEVEL = 107;                       // 活动按钮
	public const int WANTED_LEVEL = 208;						// 场景悬赏红点
	public const int ARSENAL_LEVEL = 301;						// 说明引导兵器功能
	public const int EQUIPMENT_LEVEL = 201;					// 说明引导装备功能
	/// <summary>
	/// The next three are player levels that open a feature, not guide ids, even though both kinds
	/// are int.
	/// </summary>
	public const int PVP_PLAYER_LV = 99;						// 开放PVP等级	
	public const int OPEN_CARD_LV = 4;						// 开启翻牌玩法等级
	public const int WANTED_PLAYER_LV = 12;					//悬赏引导等级
	/// <summary>
	/// Hero ids are ushort, so any replacement value must stay within 0 to 65535.
	/// </summary>
	public const ushort TRAIN_HERO = 21201;					//训练武学引导（悟空）
	public const ushort FOOD_HERO = 20940;						//服食丹药引导（犬进）

	/// <summary>
	/// Parameter keys are short and form a separate number space from the guide ids above; they run
	/// from 1 to 9 without gaps.
	/// </summary>
	public const short FIRST_LEVEL_PARAM = 1;						// 虚拟摇杆
	public const short SECOND_LEVEL_PARAM = 2;                   	//打开背包引导，跳过战斗引导，打开兵器界面引导
	public const short TRAIN_HERO_PARAM = 3;						// 新手玩法
	public const short OPEN_POSITION_PARAM = 4;					//新开启位置武侠引导
	public const short USE_PROPS_PARAM = 5;						//使用道具引导
	public const short PVP_PARAM = 6;								//武道引导时间设定
	public const short WANTED_PARAM = 7;							//xx队击败xx战团时间设定
	public const short WANTED_FIGHT_PARAM = 8;						//挑战悬赏参数
	public const short OPEN_LEVEL_PARAM = 9;						//开放等级提示引导时间设定
	//主界面按钮开放提示
	public const string OPEN_BUILDING_BANG = "JieSuoBaoZha";        //解锁爆炸
	public const string OPEN_BUILDING_SUCCESS = "JieSuoChengGong";  //解锁成功
	public const string OPEN_FONT_ARSENAL = "OpenArsenal";			//兵器开放提示
	public const string OPEN_FONT_MARTIAL = "OpenMartial";			//武学开放提示
	public const string OPEN_FONT_PVP = "OpenPvp";					//武道开放提示
	public const string OPEN_FONT_FAME = "OpenFame";				//名扬开放提示
	public const string OPEN_FONT_WANTED = "OpenWanted";			//悬赏开放提示
}
