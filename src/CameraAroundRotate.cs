/*
 * Turns the camera yaw between 0 and 60 degrees and snaps it to the nearest 20-degree stop, each
 * stop tied to one door number. SetRotation starts manual turning. Once bRot is cleared,
 * LateUpdate picks the stop on the side the turn was heading, glides there, then sets the game
 * root's bOpenDoor and nFirstDoor. ViewHouse uses nFirstDoor to say which houses are in view, and
 * the game root's events reset the view and place the centre light for each scene.
 */
using UnityEngine;
using System;

public class CameraAroundRotate : MonoBehaviour
{
	private MainRoot MainRootScript;
	/// <summary>
	/// Inspector speed in degrees per second, saved in Start so SetRotation can scale from it.
	/// </summary>
	private float def_horizontalSpeed;
	private bool bLeftRot;
	private bool bAutoRot;
	private float fDelta;
	private float fCurrentDelta;
	private float fDegree;
	[HideInInspector]
	public bool bRot;
	public float horizontalSpeed = 600;
	/// <summary>
	/// Yaw in degrees, kept within 0 to 60; y holds the pitch as captured.
	/// </summary>
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;
	[HideInInspector]
	public int nFirstDoor = 1;	// 1, 2, 3, 4 중에 1개를 설정하면 해당 방의 위치를 보게 한다.
	// 하우스가 여는 중에는 회전하기 못하도록 제한하는 변수
	[HideInInspector]
	public float fOpenHouseTimer = -1.0f;

	public Skybox MainGameSkyBox;
	public Material SkyBoxMaterial;
	public Material SkyBoxSnowRushMaterial;
    public Light CenterLight;

	void Start()
	{
		def_horizontalSpeed = horizontalSpeed;
	}

	void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(reason == MainRoot.MainGameEventChangeReason.StartGame || reason == MainRoot.MainGameEventChangeReason.StartRushGame)
		{
			// Captures the current angles so turning starts from where the camera already is.
			x = transform.eulerAngles.y;
			y = transform.eulerAngles.x;
		}
		else if(reason == MainRoot.MainGameEventChangeReason.StartWait || reason == MainRoot.MainGameEventChangeReason.StartRushWait)
		{
			Release();
		}
	}

	void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
			case MainRoot.SceneEventChangeReason.ConnectDatabaseScene :
			case MainRoot.SceneEventChangeReason.MainSelectScene :
			case MainRoot.SceneEventChangeReason.ThemaSelectScene :
			case MainRoot.SceneEventChangeReason.LevelSelectScene :
			case MainRoot.SceneEventChangeReason.SecondStageScene :
			case MainRoot.SceneEventChangeReason.None :
                // Menu and setup scenes switch the centre light off; game scenes place it and set
                // its range.
                CenterLight.enabled = false;
				break;
			case MainRoot.SceneEventChangeReason.MainGameScene :
            case MainRoot.SceneEventChangeReason.TutorialScene :
                {
                    Vector3 TempVector = CenterLight.transform.localPosition;
                    TempVector.y = 3.5f;
                    TempVector.z = 2.655168f;
                    CenterLight.transform.localPosition = TempVector;
                    CenterLight.range = 30;
                    CenterLight.enabled = true;
                }
                break;
			case MainRoot.SceneEventChangeReason.RushMainGameScene :
                {
                    Vector3 TempVector = CenterLight.transform.localPosition;
                    TempVector.y = 8.470083f;
                    TempVector.z = 2.314077f;
                    CenterLight.transform.localPosition = TempVector;
                    CenterLight.range = 50;
                    CenterLight.enabled = true;
                }
				break;
		}
	}

	public void Release()
	{
		// Returns to the first door with all rotation state cleared; after the zero rotation, x
		// and y both read 0.
		nFirstDoor = 1;

		bRot = false;
		bLeftRot = false;
		bAutoRot = false;
		fDelta = 0.0f;
		fCurrentDelta = 0.0f;
		fDegree = 0.0f;

		Quaternion Rot = Quaternion.Euler(0, 0, 0);
		transform.rotation = Rot;

		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;

		// The skybox shows only in rush mode: level indexes 9 and above use SkyBoxMaterial, lower
		// ones the snow material. nCurrentLevel must be a valid LevelDesign index.
		if(MainRootScript.LevelDesign[MainRootScript.nCurrentLevel].RushGameMode == true)
		{
			MainGameSkyBox.enabled = true;

			if(MainRootScript.nCurrentLevel >= 9)
			{
				MainGameSkyBox.material = SkyBoxMaterial;
			}
			else
			{
				MainGameSkyBox.material = SkyBoxSnowRushMaterial;
			}
		}
		else
		{
			MainGameSkyBox.enabled = false;
		}
	}

	// Use this for initialization
	void Awake()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		// MainRootScript is set here, before Start and before any Release call that reads it.
		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged += new MainRoot.SceneEventHandler(Instance_ActiveSceneEventChanged);

		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;

		nFirstDoor = 1;
	}

	public void SetRotation(bool bLeft, float fSpeed)
	{
		bRot = true;
		bAutoRot = false;
		bLeftRot = bLeft;
		// fSpeed 0 restores the default; any other value is a multiplier, so 600 with 0.5 gives
		// 300 degrees per second. Manual turning cancels any glide in progress.
		if(fSpeed == 0.0f)
		{
			horizontalSpeed = def_horizontalSpeed;
		}
		else
		{
			horizontalSpeed = def_horizontalSpeed * fSpeed;
		}
	}

	void LateUpdate()
	{
		// Counts the house-opening lock down while it runs, then parks it at -1, the value
		// OpenHouseTimer treats as free.
		if(fOpenHouseTimer >= 0.0f)
		{
			fOpenHouseTimer -= Time.smoothDeltaTime;
		}
		else
		{
			fOpenHouseTimer = -1.0f;
		}

		if(bRot == true)
		{
			float dt = Time.smoothDeltaTime;
			if(bLeftRot == true)
			{
				x -= horizontalSpeed * dt;
			}
			else
			{
				x += horizontalSpeed * dt;
			}

			if(x >= 60.0f)
				x = 60.0f;
			else if(x < 0.0f)
				x = 0.0f;

			Quaternion Rot = Quaternion.Euler(y, x, 0);
			transform.rotation = Rot;

			// The door flag stays off while the player turns by hand.
			MainRootScript.bOpenDoor = false;
		}
		else if(bAutoRot == true)
		{
			if(bLeftRot == true)
			{
				float dt = Time.smoothDeltaTime;
				x -= horizontalSpeed * dt;
				fCurrentDelta += (horizontalSpeed * dt);
				// The glide ends once the degrees travelled exceed fDelta. x then snaps exactly to
				// fDegree, so the remainder check below sees a multiple of 20 and stays idle.
				if(fDelta < fCurrentDelta)
				{
					x = fDegree;
					bAutoRot = false;
					bLeftRot = false;

					MainRootScript.bOpenDoor = true;
				}
			}
			else
			{
				float dt = Time.smoothDeltaTime;
				x += horizontalSpeed * dt;
				fCurrentDelta += (horizontalSpeed * dt);
				if(fDelta < fCurrentDelta)
				{
					x = fDegree;
					bAutoRot = false;

					MainRootScript.bOpenDoor = true;
				}
			}

			if(x >= 60.0f)
				x = 60.0f;
			else if(x < 0.0f)
				x = 0.0f;

			Quaternion Rot = Quaternion.Euler(y, x, 0);
			transform.rotation = Rot;


			if(bAutoRot == false)
			{
				// Stops at 0, 20, 40 and 60 map to doors 1 to 4, each with a one-degree tolerance.
				if(fDegree >= -1.0f && fDegree <= 1.0f)
				{
					nFirstDoor = 1;
				}
				if(fDegree >= 19.0f && fDegree <= 21.0f)
				{
					nFirstDoor = 2;
				}
				if(fDegree >= 39.0f && fDegree <= 41.0f)
				{
					nFirstDoor = 3;
				}
				if(fDegree >= 59.0f && fDegree <= 61.0f)
				{
					nFirstDoor = 4;
				}


			}
		}
		else
		{
			// When idle, a yaw off a 20-degree stop starts a glide: left picks the lower stop,
			// right the upper. For x = 27 that gives fDegree 20 and fDelta 7 to the left, or 40
			// and 13 to the right.
			float fRemain = x % 20;
			if(fRemain != 0.0f)
			{
				if(x >= 60.0f)
					x = 60.0f;
				else if(x < 0.0f)
					x = 0.0f;

				float fTempX = Mathf.Abs(x);
				fDegree = 0.0f;
				fCurrentDelta = 0.0f;
				if(bLeftRot == true)
				{
					for(int i = 0; i <= 5; ++i)
					{
						fDegree = i * 20;
						if(fDegree >= fTempX)
						{
							if(i != 0)
							{
								fDegree = (i - 1) * 20;
							}
							else
							{
								fDegree = 0.0f;
							}
							break;
						}
					}

					fDelta = fTempX - fDegree;
				}
				else
				{
					for(int i = 0; i <= 5; ++i)
					{
						fDegree = i * 20;
						if(fDegree >= fTempX)
						{
							break;
						}
					}

					fDelta = fDegree - fTempX;
				}

				bAutoRot = true;
			}
		}
	}

	public bool ViewHouse(String tagName)
	{
		// Drops the first five characters of the tag and parses the rest as a house number; a
		// failed parse returns false.
		String HouseName = tagName.Remove(0, 5);
		int Ret = 0;
		if(int.TryParse(HouseName, out Ret) == true)
		{
			// A door sees three houses from its own number upward, so nFirstDoor 2 sees 2, 3 and
			// 4; doors 17 and 18 wrap round to 1 and 2.
			switch(nFirstDoor)
			{
				case 17 :
					if(Ret == 17 || Ret == 18 || Ret == 1)
					{
						return true;
					}
					break;

				case 18 :
					if(Ret == 18 || Ret == 1 || Ret == 2)
					{
						return true;
					}
					break;

				default :
					if(Ret == nFirstDoor || (nFirstDoor <= Ret && Ret < nFirstDoor + 3))
					{
						return true;
					}
					break;
			}
		}
		return false;
	}

	// 하우스가 현재 문을 여는지 닫는지 확인하는 함수
	public bool OpenHouse()
	{
		// Checks houses 1 to 5 through the first child of each HouseObject.
		for(int i = 1; i < 6; ++i)
		{
			String HousePartName = String.Format("HouseObject{0}", i);
			GameObject HousePartObject = GameObject.Find(HousePartName);
			Transform HouseChildTransform = HousePartObject.transform.GetChild(0);
			HouseProcess HouseScript = HouseChildTransform.GetComponent<HouseProcess>();
			if(HouseScript.OpenDoor == true)
			{
				return true;
			}
		}
		return false;
	}

	public bool OpenHouseTimer()
	{
		// Returns false while the opening lock runs and true once LateUpdate has moved it below
		// zero.
		if(fOpenHouseTimer >= 0.0f)
		{
			return false;
		}

		return true;
	}
}
