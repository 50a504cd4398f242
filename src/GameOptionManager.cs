using UnityEngine;

/// <summary>
/// The option switches, on "MainRoot". MainRoot.ReadXml sets them from /root/GameOption and the
/// option popup in UIMenu toggles them. They start on, as a new save file has them.
/// </summary>
public class GameOptionManager : MonoBehaviour
{
	public bool BGM_Play	= true;
	public bool FX_Play		= true;
	public bool Vibration	= true;
}
