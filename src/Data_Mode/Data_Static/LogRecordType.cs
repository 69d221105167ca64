/*
 * Categories of log record: experience and level, VIP, item, currency, task, daily-point, guild
 * daily, quench and synthesis changes. LogRecordType_NULL is the implicit 0, and the values count
 * up by one in declaration order.
 */
namespace Data_Mode.Data_Static
{
	public enum LogRecordType
	{
		LogRecordType_NULL,
		LogRecordType_AddExp,
		LogRecordType_AddLv,
		LogRecordType_AddVipExp,
		LogRecordType_AddVipLv,
		LogRecordType_ItemSold,
		LogRecordType_ItemUsed,
		LogRecordType_ItemAdd,
		LogRecordType_CurrencyUsed,
		LogRecordType_CurrencyAdd,
		LogRecordType_NormalTask,
		LogRecordType_AchieveTask,
		LogRecordType_DailyTask,
		LogRecordType_DailyTaskPointDaypoint,
		LogRecordType_DailyTaskPointDayval,
		LogRecordType_GuildDaily,
		LogRecordType_ActorQuench,
		LogRecordType_ItemSynthesis
	}
}
