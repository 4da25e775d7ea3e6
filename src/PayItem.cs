/*
 * Describes one purchasable product and the order id of its purchase in progress.
 */
using UnityEngine;
using System;

public class PayItem {
	public string id = string.Empty;
	
	public string name = string.Empty;
	
	public double cash;
	
	public int amount;
	
	public double price;
	
	public string orderId = string.Empty;

	public int[] others;

	/// <summary>
	/// Arguments after price are gathered into others, e.g. {5000, 20, 10, 3} for beginner_gift and
	/// {0} for remove_ad.
	/// </summary>
	public PayItem(string _id, string _name, double _cash, int _amount, double _price, params int[] _others) {
		id = _id;
		cash = _cash;
		name = _name;
		amount = _amount;
		price = _price;
        others = _others;
	}

	public void CreateOrderID() {
        // The id is a local 14-digit yyyyMMddHHmmss time, an underscore, then a random number from
        // 100 to 999999, since Random.Range's int upper bound is exclusive.
        orderId = string.Empty + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + UnityEngine.Random.Range(100, 1000000);
	}

	public string Description() {
		return string.Format("<PayItem> id: {0}, name: {1}, cash: {2}, amount: {3}, price: {4}",id, name, cash, amount, price);
	}
}
