using UnityEngine;

/// <summary>
/// Holds upgrade tables for five characters. Row 0 of each table is the base row with no bonus;
/// level N covers rows 0 to N, and the next purchase is row N+1, shown and priced from that row.
/// </summary>
public class CharacterStateScript : MonoBehaviour
{
	/// <summary>
	/// Index into CharacterState, in the order of MainRoot.CharacterList and the *Ret columns.
	/// </summary>
	public enum CHARACTER
	{
		COWBOY,
		RAMBO,
		EXORCIST,
		INDIANA,
		BRUCELEE
	}

	public CharacterStateData [] CharacterState = new CharacterStateData [5];

	/// <summary>
	/// Sums rows 0 to DamageLevel, so level 0 gives the base row's 0. Rows 1 and 2 of 5 and 3 at
	/// level 2 give 8. A level past the last row throws.
	/// </summary>
	public float GetDamageIncrease(int nCharac)
	{
		float fValue = 0.0f;
		for(int i = 0; i <= CharacterState[nCharac].DamageLevel;i++)
		{
			fValue += CharacterState[nCharac].stateDamage[i].DamageIncreaseValue;
		}

		return fValue;
	}

	/// <summary>
	/// Reads the entry at DamageLevel+1. It returns 0 once that index runs past the table, so
	/// callers cannot tell the last level from a free upgrade.
	/// </summary>
	public uint GetDamageNeedGold(int nCharac)
	{
		uint uGold = 0;
		if((CharacterState[nCharac].DamageLevel+1) < CharacterState[nCharac].stateDamage.Length)
			uGold = (uint)CharacterState[nCharac].stateDamage[CharacterState[nCharac].DamageLevel+1].DamageNeedGold;

		return uGold;
	}

	public uint GetDamageNeedCash(int nCharac)
	{
		uint uCash = 0;
		if((CharacterState[nCharac].DamageLevel+1) < CharacterState[nCharac].stateDamage.Length)
			uCash = (uint)CharacterState[nCharac].stateDamage[CharacterState[nCharac].DamageLevel+1].DamageNeedCash;
		
		return uCash;
	}

	/// <summary>
	/// Reads the same DamageLevel+1 row as the cost getters, the row the next purchase adds to
	/// GetDamageIncrease, so the shown bonus, its price and the bonus bought come from one row.
	/// </summary>
	public float GetNextDamageIncrease(int nCharac)
	{
		float fValue = 0.0f;
		if((CharacterState[nCharac].DamageLevel+1) < CharacterState[nCharac].stateDamage.Length)
			fValue = CharacterState[nCharac].stateDamage[CharacterState[nCharac].DamageLevel+1].DamageIncreaseValue;
		
		return fValue;
	}

	/// <summary>
	/// Integer sum, unlike the float totals of the other stats.
	/// </summary>
	public int GetGoldChanceIncrease(int nCharac)
	{
		int nValue = 0;
		for(int i = 0; i <= CharacterState[nCharac].GoldChanceLevel;i++)
		{
			nValue += CharacterState[nCharac].stateGoldChance[i].GoldChanceIncreaseValue;
		}
		
		return nValue;
	}
	
	public uint GetGoldChanceNeedGold(int nCharac)
	{
		uint uGold = 0;
		if((CharacterState[nCharac].GoldChanceLevel+1) < CharacterState[nCharac].stateGoldChance.Length)
			uGold = (uint)CharacterState[nCharac].stateGoldChance[CharacterState[nCharac].GoldChanceLevel+1].GoldChanceNeedGold;
		
		return uGold;
	}
	
	public uint GetGoldChanceNeedCash(int nCharac)
	{
		uint uCash = 0;
		if((CharacterState[nCharac].GoldChanceLevel+1) < CharacterState[nCharac].stateGoldChance.Length)
			uCash = (uint)CharacterState[nCharac].stateGoldChance[CharacterState[nCharac].GoldChanceLevel+1].GoldChanceNeedCash;
		
		return uCash;
	}
	
	/// <summary>
	/// Returns the int table value widened to float.
	/// </summary>
	public float GetNextGoldChanceIncrease(int nCharac)
	{
		float fValue = 0.0f;
		if((CharacterState[nCharac].GoldChanceLevel+1) < CharacterState[nCharac].stateGoldChance.Length)
			fValue = CharacterState[nCharac].stateGoldChance[CharacterState[nCharac].GoldChanceLevel+1].GoldChanceIncreaseValue;
		
		return fValue;
	}

	public float GetHealthIncrease(int nCharac)
	{
		float fValue = 0.0f;
		for(int i = 0; i <= CharacterState[nCharac].HealthLevel;i++)
		{
			fValue += CharacterState[nCharac].stateHealth[i].HealthIncreaseValue;
		}
		
		return fValue;
	}
	
	public uint GetHealthNeedGold(int nCharac)
	{
		uint uGold = 0;
		if((CharacterState[nCharac].HealthLevel+1) < CharacterState[nCharac].stateHealth.Length)
			uGold = (uint)CharacterState[nCharac].stateHealth[CharacterState[nCharac].HealthLevel+1].HealthNeedGold;
		
		return uGold;
	}
	
	public uint GetHealthNeedCash(int nCharac)
	{
		uint uCash = 0;
		if((CharacterState[nCharac].HealthLevel+1) < CharacterState[nCharac].stateHealth.Length)
			uCash = (uint)CharacterState[nCharac].stateHealth[CharacterState[nCharac].HealthLevel+1].HealthNeedCash;
		
		return uCash;
	}
	
	public float GetNextHealthIncrease(int nCharac)
	{
		float fValue = 0.0f;
		if((CharacterState[nCharac].HealthLevel+1) < CharacterState[nCharac].stateHealth.Length)
			fValue = CharacterState[nCharac].stateHealth[CharacterState[nCharac].HealthLevel+1].HealthIncreaseValue ;
		
		return fValue;
	}

	public float GetSpeedUpIncrease(int nCharac)
	{
		// Starts at 1.0, so the result is a multiplier. Rows 1 and 2 of 0.1 and 0.2 at level 2
		// give 1.3.
		float fValue = 1.0f;
		for(int i = 0; i <= CharacterState[nCharac].SpeedUpLevel;i++)
		{
			fValue += CharacterState[nCharac].stateSpeedUp[i].SpeedUpIncreaseValue;
		}
		
		return fValue;
	}
	
	public uint GetSpeedUpNeedGold(int nCharac)
	{
		uint uGold = 0;
		if((CharacterState[nCharac].SpeedUpLevel+1) < CharacterState[nCharac].stateSpeedUp.Length)
			uGold = (uint)CharacterState[nCharac].stateSpeedUp[CharacterState[nCharac].SpeedUpLevel+1].SpeedUpNeedGold;
		
		return uGold;
	}
	
	public uint GetSpeedUpNeedCash(int nCharac)
	{
		uint uCash = 0;
		if((CharacterState[nCharac].SpeedUpLevel+1) < CharacterState[nCharac].stateSpeedUp.Length)
			uCash = (uint)CharacterState[nCharac].stateSpeedUp[CharacterState[nCharac].SpeedUpLevel+1].SpeedUpNeedCash;
		
		return uCash;
	}

	public float GetNextSpeedUpIncrease(int nCharac)
	{
		float fValue = 0.0f;
		if((CharacterState[nCharac].SpeedUpLevel+1) < CharacterState[nCharac].stateSpeedUp.Length)
			fValue = CharacterState[nCharac].stateSpeedUp[CharacterState[nCharac].SpeedUpLevel+1].SpeedUpIncreaseValue;
		
		return fValue;
	}
}
