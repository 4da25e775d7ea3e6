/*
 * Base product catalogue. Init fills itemList during construction, and each channel subclass
 * overrides Init with its own items.
 */
using UnityEngine;
using System.Collections.Generic;


public class PayBase {	
	
	public PAY_CHANNEL payChannel;
	
	public List<PayItem> itemList;
		
	public PayBase() {
		Init();
	}
	
	public virtual void Init(){
		itemList = new List<PayItem>();
	}
	
	public string[] ProductSkus {
		get {
			// A fresh array is built on each read, in itemList order.
			string[] productSkus = new string[itemList.Count];
			for (int i = 0; i < itemList.Count; i++) {
				productSkus[i] = itemList[i].id;
			}
			return productSkus;
		}
	}
	
	public PayItem GetProduct(int _index){
		// Out-of-range indexes, including the -1 used for "no purchase", give null instead of
		// throwing.
		if (_index >= 0 && _index < itemList.Count) {
			return itemList[_index];
		}
		return null;
	}
}
