/// <summary>
/// MilaNor 渠道 Google Play 商品：充值档位、商品名和商店 SKU
/// </summary>
public class GooglePlayProduct {
	public int index;
	public string ProductID;
	public string SkuName;

	public GooglePlayProduct(int index, string productID, string skuName) {
		this.index = index;
		this.ProductID = productID;
		this.SkuName = skuName;
	}
}
