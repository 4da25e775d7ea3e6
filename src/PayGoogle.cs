/*
 * Fills the Google Play catalogue of eight products. List positions are the indexes that
 * BuyItemTrigger and GetProduct use, and index 1 is the product checked on restore, so reordering
 * changes which item each index buys.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayGoogle : PayBase {
	
	public PayGoogle() {
		
	}
	
	override public void Init(){
		payChannel = PAY_CHANNEL.PC_GOOGLE;
		itemList = new List<PayItem>();
        itemList.Add(new PayItem("android.test.purchased", "测试购买", 0, 1, 0, 0));
		
		itemList.Add(new PayItem("remove_ad","去广告",0.99f,1,0.99f, 0));
        itemList.Add(new PayItem("beginner_gift", "新手礼包", 1.99f, 1, 1.99f, 5000, 20, 10, 3));
		itemList.Add(new PayItem("super_gift","超值礼包",19.99f,1,19.99f, 380, 20, 5));
        itemList.Add(new PayItem("gems1", "20宝石", 1.99f, 1, 1.99f, 20));
        itemList.Add(new PayItem("gems2", "120宝石", 9.99f, 1, 9.99f, 120));
        itemList.Add(new PayItem("gems3", "400宝石", 19.99f, 1, 19.99f, 400));	
        itemList.Add(new PayItem("coins1", "80000金币", 4.99f, 1, 4.99f, 80000));
		
	}
}
