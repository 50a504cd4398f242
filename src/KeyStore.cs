/*
 * Five Inspector-editable rows, each pairing a gold cost with a key quantity.
 */
using UnityEngine;
using System;

[Serializable]
public class KeyStoreData
{
	public int KeyNeedGold;
	public int KeyQuantity;
}

public class KeyStoreScript : MonoBehaviour 
{
	public KeyStoreData [] KeyData = new KeyStoreData [5];

}
