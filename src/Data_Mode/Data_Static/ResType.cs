/*
 * Resource kinds numbered 1 to 7; no member holds 0.
 */
namespace Data_Mode.Data_Static
{
	public enum ResType
	{
		RES_TYPE_WOOD = 1,
		RES_TYPE_FOOD = 2,
		RES_TYPE_IRON = 3,
		RES_TYPE_STONE = 4,
		RES_TYPE_POPUT = 5,
		RES_TYPE_GOLD = 6,
		RES_TYPE_MOST = 7
	}
}
