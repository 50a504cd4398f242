/*
 * Drives the opening scene: this object walks toward HouseObject while a black overlay fades out
 * and a tap hint pulses. Clicks, the OpeningPlayer idle state and OpeningLoading flags then move
 * it through stopping, walking to the door, the door-open animation and walking inside. Update
 * runs these steps in a fixed order each frame and links them only through boolean flags, so a
 * later step can react in the same frame to a flag an earlier step set. The breath loop starts in
 * Start; it is cut at once on the first click, or faded out when the approach walk ends.
 */
using UnityEngine;

public class OpeningCharacter : MonoBehaviour {

	private OpeningPlayer	PlayerScript;
	private OpeningLoading	OpeningLoadScript;
	private OpeningBreathSound	BreathSoundScript;
	public AudioSource		audioSource;
	public AudioClip		StartClip;

	private bool				bStart;
	
	private GameObject			HouseObject;
	private UISprite			TabSprite;
	private UISprite			BlackSprite;
	private float				fBlackImageAlpha = 1f;
	private bool				bFirstAlpha = true;

	private bool				bZombieMove;
	public bool					bPlayCamera;

	/// <summary>
	/// Tab hint states: 0 fades out and 1 fades back in. States 2 and 3 blink fast while
	/// fTabDelaySec counts down, and after that the hint is hidden for good.
	/// </summary>
	private int					nTabAlphaMode = 0;
	private float				TabImageAlpha = 1.0f;
	private float				fTabDelaySec = 2.5f;
	private bool				bDrawTabImage = true;

	private bool				bOpenDoor;
	
	private bool   				bDoorMove;
	private bool				bOpenDoorWait;
	private bool				bClick;
	public bool					bInHouse;



	// Use this for initialization
	void Start () 
	{
		bZombieMove		= true;
		bPlayCamera		= true;
		bFirstAlpha		= true;
		
		GameObject		Player	= GameObject.Find("Player_CamMove");
		PlayerScript			= Player.GetComponent<OpeningPlayer>();
		
		GameObject		ObjLoad	= GameObject.Find("LoadingObject");	
		OpeningLoadScript		= ObjLoad.GetComponent<OpeningLoading>();


		GameObject		ObjTab			= GameObject.Find("TabSprite");
		TabSprite				= ObjTab.GetComponent<UISprite>();

		GameObject		ObjBlack		= GameObject.Find("BlackSprite");
		BlackSprite			= ObjBlack.GetComponent<UISprite>();

		TabImageAlpha		= 1.0f;
		fTabDelaySec		= 2.5f;
		nTabAlphaMode		= 0;


		GameObject		BreathSoundObj	= GameObject.Find("BreathSound");
		BreathSoundScript		= BreathSoundObj.GetComponent<OpeningBreathSound>();

		BreathSoundScript.BreathSoundPlay();

	}
	

	void OnDestroy() {
		StartClip				= null;
		HouseObject				= null;
		TabSprite				= null;
		BlackSprite				= null;
	}

	void Awake () {
		HouseObject					= GameObject.Find("HouseObject");
	}
	
	// Update is called once per frame
	void Update () {


		//	Tab 키 이미지 알파 처리...
		if( bDrawTabImage == true )
		{
			// Mode 0 loses 1 alpha per second, so it goes from 1.0 to 0 in about a second. Mode 1
			// then rises at 1 per second up to 0.3 and at 2 per second after that, taking about
			// 0.3 s plus 0.35 s to reach 1.
			if( nTabAlphaMode == 0 )
			{
				float	TabAlphaDownStep = 1 * Time.smoothDeltaTime;
				TabImageAlpha -= TabAlphaDownStep;
				
				if( TabImageAlpha <= 0.0f )
				{
					TabImageAlpha = 0.0f;
					nTabAlphaMode = 1;
				}
			}
			else if( nTabAlphaMode == 1 )  // 올라오는 중
			{
				if( TabImageAlpha < 0.3f )
				{
					float	TabAlphaUpStep = 1 * Time.smoothDeltaTime;
					TabImageAlpha += TabAlphaUpStep;
				}
				else
				{
					float	TabAlphaUpStep = 2*Time.smoothDeltaTime;
					TabImageAlpha += TabAlphaUpStep;
				}
				
				if( TabImageAlpha >= 1.0f )
				{
					TabImageAlpha = 1.0f;
					nTabAlphaMode = 0;
				}
			}
			else if( nTabAlphaMode == 2 || nTabAlphaMode == 3 )
			{
				// Once a click sets mode 2, the hint blinks at 20 alpha per second, a full swing
				// in 0.05 s, for 2.5 seconds before it is disabled.
				fTabDelaySec -= Time.smoothDeltaTime;
				
				if( fTabDelaySec <= 0.0f )
				{
					fTabDelaySec = 0.0f;
					bDrawTabImage = false;
					TabSprite.enabled = false;
				}
				
				if( nTabAlphaMode == 2 )
				{
					float	TabAlphaDownStep = 20 * Time.smoothDeltaTime;
					TabImageAlpha -= TabAlphaDownStep;
					
					if( TabImageAlpha <= 0.0f )
					{
						TabImageAlpha = 0.0f;
						nTabAlphaMode = 3; // 올라오는 기능
					}
				}
				else if( nTabAlphaMode == 3 )
				{
					float	TabAlphaUpStep = 20 * Time.smoothDeltaTime;
					TabImageAlpha += TabAlphaUpStep;
					
					if( TabImageAlpha >= 1.0f )
					{
						TabImageAlpha = 1.0f;
						nTabAlphaMode = 2;
					}
				}
			}


		}



		if( bFirstAlpha )
		{		
			// The overlay fades at 0.5 per second, so it clears in two seconds; clicks are ignored
			// until it does.
			float	BlackAlphaDownStep = 0.5f * Time.smoothDeltaTime;
			fBlackImageAlpha -= BlackAlphaDownStep;
						
			if( fBlackImageAlpha <= 0.0f )
			{
				fBlackImageAlpha = 0.0f;
				bFirstAlpha = false;
				BlackSprite.enabled = false;
			}			
		}


		if( bPlayCamera )
		{
			MovingZombie();
			LightAni();
		}

		
		// Only the first click, guarded by bStart, switches the hint to blinking, plays the start
		// clip and stops the breath loop. If OpeningLoading has bLoadCancel set, a click arms the
		// door sequence; otherwise it asks for the logo image.
		if( !bFirstAlpha && Input.GetButtonUp("Fire1") )
		{
			// 액션을 시작 타입를 누르면 암전이 되면서 Tip이 사라진다.
			if( !bStart )
			{
				nTabAlphaMode = 2;
				StartSound();
				BreathSoundScript.InstantStopSound();
			}

			// 대사중에 클릭시... 로딩바가 나온다..
			if( OpeningLoadScript.bLoadCancel == true )
			{
				if( bOpenDoorWait == false )
				{
					bOpenDoorWait = true;
				}
			}
			else
				OpeningLoadScript.bLogoImage = true;	
		}

		// 클릭 이벤트 - 좀비가 도망가면서 문을 여는 동작..
		if( PlayerScript.bIdlePlay && !bZombieMove && !bClick && bOpenDoorWait )
		{
			// The door walk starts once the player is idle, the approach walk has ended and a
			// click has armed it; bClick keeps it from starting twice.
			bClick = true;
			bDoorMove = true;
		}

		if( bDoorMove )
		{
			MovingDoor();
		}

		// 문 여는 동작이 종료후에 아이들...
		if( bOpenDoor && PlayerScript.bIdlePlay )
		{
			// bOpenDoor is cleared before OpenDoorPlay so the door animation is requested only
			// once.
			bOpenDoor = false;
			PlayerScript.OpenDoorPlay(); // 문을 여는 동작으로 체인지..
		}


		if( bInHouse )
		{
			Movingin();
		}
		
		SpriteUpdate();
	}
	
	
	private void SpriteUpdate() {


		if( bFirstAlpha )
		{
			BlackSprite.alpha = fBlackImageAlpha;
		}
		
		if( !bFirstAlpha && bDrawTabImage )
		{
			TabSprite.alpha = TabImageAlpha;
		}
	}

	
	private void LightAni() {
	}















	
	private void MovingZombie() {
			
		if( bZombieMove )
		{
			// Only horizontal distance counts, because the house position takes this object's
			// height before the direction is computed.
			Vector3	HousePos	= HouseObject.transform.position;
			HousePos.y = this.transform.position.y;  // 흑... // 3.24023		
			
			//使用从目标点到自身的向量代表朝向  
			Vector3 Position;
			Position = this.transform.position - HousePos;
			Position.Normalize();
			//根据speed大小移动位置  
			float Step = 0.8f * Time.smoothDeltaTime;  // 0.8   2.6 오프닝 속도 조절 하는 부분
			this.transform.position -= Position * Step;
			//获取一点到目标点的向量  
			float Distance = (this.transform.position - HousePos).magnitude;


			// Within 5 units, and before the logo is requested, bLoadCancel is set so that later
			// clicks arm the door sequence. At 3.6 units the approach walk ends.
			if( Distance <= 5f && OpeningLoadScript.bLogoImage == false )
			{
				if( OpeningLoadScript.bLoadCancel == false )
					OpeningLoadScript.bLoadCancel = true;
			}

			// 좀비 도착함... 문을 여는 동작을 시작한다.
			if( Distance <= 3.6f )
			{
				bZombieMove		= false;
				BreathSoundScript.StopBreathSound();
				PlayerScript.ResetCamera();
			}
		}
		
	}


	private void MovingDoor() {
		Vector3	HousePos	= HouseObject.transform.position;
		HousePos.y = this.transform.position.y;  // 흑... // 3.24023		
		
		//使用从目标点到自身的向量代表朝向  
		Vector3 Position;
		Position = this.transform.position - HousePos;
		Position.Normalize();
		//根据speed大小移动位置  
		float Step = 0.8f * Time.smoothDeltaTime; 
		this.transform.position -= Position * Step;
		//获取一点到目标点的向量  
		float Distance = (this.transform.position - HousePos).magnitude;
		// 좀비 도착함... 문을 여는 동작을 시작한다.
		if( Distance <= 1.8f )
		{
			// The door walk uses the same 0.8 units per second and stops at 1.8 units, handing
			// over to the door animation through bOpenDoor.
			bDoorMove		= false;
			bOpenDoor		= true;
			PlayerScript.ResetCamera();
		}

	}


	private void Movingin() {
		Vector3	HousePos	= HouseObject.transform.position;
		HousePos.y = this.transform.position.y;  // 흑... // 3.24023		
		// The walk inside aims at the house's x with z fixed at 25. It asks for the logo within 7
		// units, then stops and frees the camera at 6.8.
		HousePos.z = 25f;
		//使用从目标点到自身的向量代表朝向  
		Vector3 Position;
		Position = this.transform.position - HousePos;
		Position.Normalize();
		//根据speed大小移动位置  
		float Step = 0.8f * Time.smoothDeltaTime;  // 0.8   2.6 오프닝 속도 조절 하는 부분
		this.transform.position -= Position * Step;
		//获取一点到目标点的向量  
		
		float Distance = (this.transform.position - HousePos).magnitude;
		
		if( Distance <= 7f )
		{
			OpeningLoadScript.bLogoImage		= true;
		}

		if( Distance <= 6.8f )
		{
			bInHouse		= false;
			PlayerScript.ReleaseCamera();
			PlayerScript.ResetCamera();
		}

	}



	
	
	
	public void StartSound() {
		// bStart makes the start clip play only once per instance.
		if( !bStart )
		{
			bStart 					= true;
			
			audioSource.loop 		= false;
			audioSource.volume 		= 0.6f;
			audioSource.clip 		= StartClip;
			audioSource.Play();
		}
		
	}

}
