/// <summary>
/// Data holder with defaults: house number 0, monster number 1, both timers -1, image off.
/// </summary>
public class OpenHouseData {
	public int OpenHouseNumber;
	public int MonsterNumber;
	public float OpenHoldingSec;
	public float MonsterAlarmSec;
    public bool OpenImage;
	
	public OpenHouseData()
	{
		OpenHouseNumber = 0;
		OpenHoldingSec = -1;
		MonsterAlarmSec = -1;
		MonsterNumber = 1;
        OpenImage = false;
	}
}
