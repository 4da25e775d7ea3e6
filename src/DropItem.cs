/*
 * Parses a "type;item" drop string into a DROP_TYPE and an item string, then derives a chest
 * rarity from 1 to 3.
 */
using System;

public class DropItem
{
	public int			id;				///< 掉寶編號

	public int          rarity;			///< 寶箱稀有度(1寫白箱、2銀箱、3黑箱)

	public string 		dropItemId; 	///< 掉寶編號
	public DROP_TYPE 	type;   		///< 掉寶類型
	public string 		dropItem;   	///< 掉寶物品ID
	public float 		dropPro;		///< 掉寶機率

    public DropItem(float pro, string _dropItemId)
    {
        this.dropPro = pro;
        this.dropItemId = _dropItemId;

        // Parsing is outside the try, so a string without ';' or with a non-numeric type throws
        // from the constructor.
        string[] items = dropItemId.Split(';');
        type = (DROP_TYPE)int.Parse(items[0]);
        dropItem = items[1];

		DecisionRarity(type, dropItem);
    }

	/// <summary>
	/// Initializes a new instance of the <see cref="DropItem"/> class.
	/// </summary>
	/// <param name="_dropItemId">_drop item identifier.</param>
	public DropItem(string _dropItemId)
	{
		this.dropItemId = _dropItemId;
		
		string[] items = dropItemId.Split(';');
		type = (DROP_TYPE)int.Parse(items[0]);
		dropItem = items[1];

		DecisionRarity(type, dropItem);
	}

	private void DecisionRarity(DROP_TYPE _type, string _dropItem)
	{
		try
		{
			switch(_type)
			{
			// Weapon rarity 3 maps to 2 and anything above 3 maps to 3. Lower values keep what the
			// factory returned.
			case DROP_TYPE.Weapon: 
				// 取得稀有度
                rarity = WeaponFactory.Instance().CreateWeapon((_dropItem)).rarity;

				// 稀有度(1、2、3、4四星卡為白箱、五星卡為銀箱、六星以上為黑箱)
				if(rarity == 3) { rarity = 2;}
				else if(rarity > 3) { rarity = 3;}
				break;
			case DROP_TYPE.Gem: 
				rarity = 3;
				break;
			case DROP_TYPE.Coin:
				// Coin thresholds: below 500 is 1, 500–999 is 2, and 1000 or more is 3, so 750
				// gives 2.
				int _coin = int.Parse(_dropItem);
				
				if(_coin >= 500 && _coin < 1000) { rarity = 2; }
				else if(_coin >= 1000) { rarity = 3; }
				else { rarity = 1; }
				break;
			case DROP_TYPE.FriendValue:
				int _friendValue = int.Parse(_dropItem);
				
				if(_friendValue >= 500 && _friendValue < 1000) { rarity = 2; }
				else if(_friendValue >= 1000) { rarity = 3; }
				else { rarity = 1; }
				break;
			default:
				rarity = 1;
				break;
			}
		}
		catch
		{
			// Any failure, such as an unparsable amount or a factory exception, falls back to the
			// lowest rarity.
			rarity = 1;
		}
	}
	
	/// <summary>
	/// 取得寶箱裡的物件資訊
	/// </summary>
	/// <returns>The item.</returns>
	public int GetItem()
	{
		// Only Coin yields a nonzero amount, taken by parsing the item string. Every other type
		// returns 0.
		int _amount = 0;
		
		switch(type)
		{
			case DROP_TYPE.Weapon: 
				break;
			case DROP_TYPE.Gem: 
				break;
			case DROP_TYPE.Coin:
				_amount = int.Parse(dropItem);
				break;
			case DROP_TYPE.FriendValue:
				break;
		}
		
		return _amount;
	}
}
