/*
 * Enums for the kinds of shop exchange and the currency a price uses.
 */
using System;

namespace PriveLio
{
	public enum ItemType
	{
		Coin2Item,
		Action2Coin,
		Cash2Coin,
		Cash2Item,
		Action2Item,
	}

	public enum PriceType
	{
		Coin,
		Cash,
		Action,
	}
}
