/*
 * Holds two Inspector-editable arrays of eight ChargeMoney entries, one for gold and one for
 * crystal.
 */
using UnityEngine;

[System.Serializable]
public class CashStoreData
{
	public int ChargeMoney;
}


//실제 캐쉬 스토어
public class CashStoreScript : MonoBehaviour
{ 
	public CashStoreData[] GoldData = new CashStoreData[8];
	public CashStoreData[] CrystalData = new CashStoreData[8];
}
