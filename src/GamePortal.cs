/*
 * Exposes the UniCloud stats tracking content and purchase-coin settings as static shortcuts.
 */
using com.pritadex.unicloud.unitysdk;

public class GamePortal : UniCloud
{
	public static UCTrackContent constantTrackingContent
	{
		get
        {
            return UCStats.TrackContent;
        }
	}

	public static UCTrackContent.PurchaseCoin constantPC
	{
		get
		{
			return UCStats.PurchaseCoin;
		}
	}
}
