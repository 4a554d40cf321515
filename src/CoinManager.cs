/*
 * Changes the coin total in memory only; updateCoinAmount writes it to local storage.
 */
using UnityEngine;

public static class CoinManager{

	public static void addCoins(int amount){
		Util.coins += amount;
	}

	public static void removeCoins(int amount){
		Util.coins -= amount;
	}

	public static void updateCoinAmount(){
		LocalData.saveLocalData("coins", Util.coins);
	}

}
