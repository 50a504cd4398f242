/*
 * Serializable upgrade tables for a character. Each of four stats has ten default entries, and
 * each entry gives an increase and its cash and gold prices. The character data adds a purchase
 * price, base values and hidden current levels.
 */
using UnityEngine;

[System.Serializable]
public class Damage
{
	public float						DamageIncreaseValue;
	public int							DamageNeedCash;
	public int							DamageNeedGold;
}

[System.Serializable]
public class Health
{
    public float HealthIncreaseValue;
    public int HealthNeedCash;
    public int HealthNeedGold;
}

[System.Serializable]
public class GoldChance
{
	public int							GoldChanceIncreaseValue;
	public int							GoldChanceNeedCash;
	public int							GoldChanceNeedGold;
}

[System.Serializable]
public class SpeedUp
{
	public float							SpeedUpIncreaseValue;
	public int								SpeedUpNeedCash;
	public int								SpeedUpNeedGold;
}

[System.Serializable]
public class CharacterStateData
{
    /// <summary>
    /// Hidden from the Inspector, so it and the four Level fields are not set there; the flag
    /// starts false and the levels start at zero.
    /// </summary>
    [HideInInspector]
    public bool bCharacterPurchase = false;

	public int								CharacNeedCash;
	/// <summary>
	/// Each array starts with ten slots, and the Inspector may resize them.
	/// </summary>
	public Damage[]							stateDamage = new Damage[10];
	public Health[]							stateHealth = new Health[10];
	public GoldChance[]						stateGoldChance = new GoldChance[10];
	public SpeedUp[]						stateSpeedUp = new SpeedUp[10];
	
	public float							DefaultDamage;
	public int								DefaultGoldChance;
	public int								DefaultCriChance;
    public float DefaultHealth;

    [HideInInspector]
    public int DamageLevel = 0;
    [HideInInspector]
    public int HealthLevel = 0;
    [HideInInspector]
    public int GoldChanceLevel = 0;
    [HideInInspector]
    public int SpeedUpLevel = 0;
}
