/*
 * Plain field record: level, byte type, flat and percent amounts, next-level id and minimum guild
 * level.
 */
using Data_Mode.Data_Static;

namespace GameLogic
{
	public class GuildInfo
	{
		public int id;
		public string name;
		public int lv;
		public string icon;
		public byte type;
		public int AddPercent;
		public int AddNum;
		public int nextLevelId;
		public byte minGuildLevel;
	}
}
