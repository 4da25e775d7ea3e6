/*
 * Builds the Apple catalogue: the same eight products as PayGoogle, in the same order and at the
 * same prices, with its own ids for the test item and the gem packs. The PayBase constructor calls
 * Init, so the list exists before this empty constructor body runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayApple : PayBase {
	
	public PayApple() {
		
	}
	
	override public void Init(){
		payChannel = PAY_CHANNEL.PC_APPLE;
		itemList = new List<PayItem>();
        itemList.Add(new PayItem("test", "测试购买", 0, 1, 0, 0));
        itemList.Add(new PayItem("remove_ad", "去广告", 0.99f, 1, 0.99f, 0));
        itemList.Add(new PayItem("beginner_gift", "新手礼包", 1.99f, 1, 1.99f, 5000, 20, 10, 3));
		itemList.Add(new PayItem("super_gift", "超值礼包", 19.99f, 1, 19.99f, 380, 20, 5));
        itemList.Add(new PayItem("gems01", "20宝石", 1.99f, 1, 1.99f, 20));
        itemList.Add(new PayItem("gems02", "120宝石", 9.99f, 1, 9.99f, 120));
        itemList.Add(new PayItem("gems03", "400宝石", 19.99f, 1, 19.99f, 400));
        itemList.Add(new PayItem("coins1", "80000金币", 4.99f, 1, 4.99f, 80000));
	}
}
