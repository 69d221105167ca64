/*
 * A pooled list entry for one TongShang offer, drawn from a ShopTSPurbuffInfo through SetItemValue
 * and bought through buy. While free buys remain, the entry shows the free button and the
 * remaining count. Otherwise it shows the diamond button and price.
 */
using System;
using UnityEngine;

 	public class Shoptsitem: MonoBehaviour,IItemValue
    {
       
        public UITexture CurTexture;
        public UISprite typeBG;
        public UILabel tipsDesc;
        public UILabel freebuytimes;//状态
        public UILabel usedDiatimes;//状态
        public UILabel labelcount; //状态
        private ShopTSPurbuffInfo shopTSinfo;

        public GameObject free_BT;//免费button
        public GameObject useDia_BT;//钻石购买button

        /// <summary>
        /// The offer's background texture name is this prefix plus id + 1, so an id of 0 loads
        /// "tongshang_1" from Config.TongShangBGPath.
        /// </summary>
        private string curtexname = "tongshang_";
        private  GameObject currencyOrItemPrb=null;
        private CurrencyController CurrencyController
        {
            get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
        }
        private ShopController shopController { get { return (ShopController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop); } }

        public void SetItemValue(System.Object item)
        {

            shopTSinfo = (ShopTSPurbuffInfo)item;
            string texName = curtexname + (shopTSinfo.id + 1);
            CurTexture.mainTexture = Resources.Load(Config.TongShangBGPath + texName) as Texture;
            typeBG.spriteName = shopTSinfo.CurType.spriteName;
            tipsDesc.text = Currency.ToChineseK(shopTSinfo.CurType.restAmount);
            labelcount.text = shopTSinfo.eachFreeNums.ToString();
            if (shopTSinfo.freenums>0)
            {
                free_BT.SetActive(true);
                useDia_BT.SetActive(false);
                string sStr = Config.ConfigString[1308];
                // The free-buy text is config string 1308 with "{1}" replaced by the number of
                // free buys left.
                freebuytimes.text = sStr.Replace("{1}",shopTSinfo.freenums.ToString());
            }
            else
            {
                free_BT.SetActive(false);
                useDia_BT.SetActive(true);
                usedDiatimes.text =shopTSinfo.usedDianums.ToString();
            }
           
        }
        public void buy()
        {
            MusicManager.instance.Play(AudioConfig.forge, null);
            // A free buy is sent directly. A paid buy is sent only if UseCurrency can take the
            // diamond price, and the panel only redraws once the server replies.
            if (shopTSinfo.freenums > 0)
            {
                ShopAction.GetInstance().BuyTsShop((byte)shopTSinfo.CurType.type);
            }
            else
            {
                if (CurrencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, shopTSinfo.usedDianums))
                {
                    ShopAction.GetInstance().BuyTsShop((byte)shopTSinfo.CurType.type);
                }
            }
        }


        /// <summary>
        /// Returns whatever SetItemValue stored last, or null before the first call.
        /// </summary>
        public System.Object GetItemValue()
        {
            return shopTSinfo;
        }
    }
