using UnityEngine;

public class UIMainGameWait : MonoBehaviour
{
	// main root script component
	private MainRoot MainRootScript;

	// ui components
	private UISprite CloseSprite;
	private UISprite PrevSprite;
	private UISprite NextSprite;
	private UISprite LevelhelpBackSprite;
	private UISprite LevelHelpSprite;
	private UILabel SelectedLevelLabel;
	private UISprite SelectedLevelSprite;
	private UISprite SelectedLevelThemaSprite;
	private UISprite StartCountSprite;

	// main help texture file name definition
	enum MainHelpTextureNameLst
	{
		UI_Pause_Black = 0,
		next = 1,
		next_key_on = 2,
		back_key = 3,
		back_key_on = 4,
		close = 5,
		close_on = 6,
		TotalCount = 7
	};

	// main root texture main menu file name definition
	enum MainRootTextureNameList
	{
		UI_start = 0,
		UI_StartNumber01 = 1,
		UI_StartNumber02 = 2,
		UI_StartNumber03 = 3,
		UI_Start_level_N = 4,
		UI_Start_level_hyphen = 5,
		UI_Start_level_font = 6,
		bonus_q_k = 7,
		rush_q_k = 8,
		boss_q_k = 9,
		rush_snow = 10,
		bonus = 11,
		rush = 12,
		boss = 13,
		line = 14,
		TotalCount = 15,
	};

	// flag
	private bool bHelpEvent = true;
	private bool bStartMonsterLoad = false;
	private bool bStartTimer = false;

	// event variables
	private float StartGameTimer = 5f;
	private int nCurrentHelpPage = 0;

	// event scale variables
	private Vector3 DefaultScale;
	private int nAniOrder = 0;
	private int nStageAniType = 0;
	private int nLevelAniType = 0;
	private float fStageCurrentPosX;
	private float fStageEndPosX;
	private float fLevelCurrentPosX;
	private float fLevelEndPosX;

	// event scale type
	private int nScaleType = 0;
	private int nAlphaType = 0;
	private float fCurrentScaleFactor = 1f;
	private float fAlphaFactor = 1f;

	// Use this for initialization
	void Start()
	{
		// This expects an object named "MainRoot" with a MainRoot component in the scene. Update
		// uses the reference every frame.
		GameObject RootTmp = GameObject.Find( "MainRoot" );
		this.MainRootScript = RootTmp.GetComponent< MainRoot >();
		
	} // void Start()
	
	// Update is called once per frame
	void Update()
	{
		// Nothing here runs outside the normal and rush game scenes.
		if( MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene )
		{
			this.TimerAniUpdate();
		
			// start game timer process
			if( bStartTimer )
			{
				// TimerAniUpdate has already run this frame with the value from before the
				// decrement. The game start event is sent on the frame the timer reaches zero, and
				// it is sent only once, because bStartTimer is cleared here.
				this.StartGameTimer -= Time.smoothDeltaTime;
				if( this.StartGameTimer <= 0f )
				{
					this.bStartTimer = false;
				
					this.StartGameTimer = 0f;
				
					this.StartCountSprite.enabled = false;
				
					MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.StartGame );
				
				} // if( this.StartGameTimer <= 0f )
			
			} // if( bStartTimer )
		
			// help event flag
			if( bHelpEvent )
			{
				// if exist level help data
				if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
				{
					// nothing...
				}
				// not exist level help data
				else
				{
					// The flag is already false in this branch. This assignment leaves it
					// unchanged.
					MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent = false;

					GameObject tmp = GameObject.Find( "Player" );
					PlayerManager PlayScript = tmp.GetComponent< PlayerManager >();

					PlayScript.CharacterWaitAniPlay();

				} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
			
				// event flag change
				bHelpEvent = false;

				MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.StartWait );

			} // if( bHelpEvent )
		
		} // if( MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene )
		else if( MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene )
		{
			// This follows the same flow as the normal game branch, but sends the rush versions of
			// the wait and start events.
			this.TimerAniUpdate();

			// start game timer process
			if( bStartTimer )
			{
				this.StartGameTimer -= Time.smoothDeltaTime;
				if( this.StartGameTimer <= 0f )
				{
					this.bStartTimer = false;
			
					this.StartGameTimer = 0f;

					this.StartCountSprite.enabled = false;

					MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.StartRushGame );
			
				} // if( this.StartGameTimer <= 0f )

			} // if( bStartTimer )

			// help event flag
			if( bHelpEvent )
			{
				// if exist level help data
				if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
				{
					// nothing...
				}
				// not exist level help data
				else
				{
					MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent = false;

					GameObject tmp = GameObject.Find( "Player" );
					PlayerManager PlayScript = tmp.GetComponent< PlayerManager >();

					PlayScript.CharacterWaitAniPlay();

				} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )

				// event flag change
				bHelpEvent = false;

				MainRootScript.OnActiveMainGameEventChanged( MainRoot.MainGameEventChangeReason.StartRushWait );
			
			} // if( bHelpEvent )

		} // if( MainRootScript.MainSceneEventReason == MainRoot.SceneEventChangeReason.RushMainGameScene )

	} // void Update()

	// set in game event
	public void SetInGameEvent()
	{
		// close sprite set
		this.CloseSprite.spriteName = MainHelpTextureNameLst.close.ToString();
	
		// current help page reset function
		this.nCurrentHelpPage = 0;

		// level help back sprite active
		this.LevelhelpBackSprite.enabled = true;
		this.LevelhelpBackSprite.collider.enabled = true;

		// close button active
		this.CloseSprite.enabled = true;
		this.CloseSprite.collider.enabled = true;

		// multi help image is exist
		if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length > 1 )
		{
			// next button sprite active
			this.NextSprite.spriteName = MainHelpTextureNameLst.next.ToString();
			this.PrevSprite.spriteName = MainHelpTextureNameLst.back_key.ToString();
			this.NextSprite.enabled = true;
			this.NextSprite.collider.enabled = true;

		} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length > 1 )

		// This needs at least one help picture. Release only calls this method when the array is
		// not empty.
		this.LevelHelpSprite.spriteName =
			MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName[ nCurrentHelpPage ].ToString();
	
		// level help sprite active
		this.LevelHelpSprite.enabled = true;
	
	} // public void SetInGameEvent()

	// destroy in game event
	public void DestroyInGameEvent()
	{
		// level help back sprite destroy
		this.LevelhelpBackSprite.enabled = false;
		this.LevelhelpBackSprite.collider.enabled = false;

		// level help sprite destroy
		this.LevelHelpSprite.enabled = false;

		// close button destroy
		this.CloseSprite.enabled = false;
		this.CloseSprite.collider.enabled = false;

		// next button sprite destroy
		this.NextSprite.enabled = false;
		this.NextSprite.collider.enabled = false;

		// prev button sprite destroy
		this.PrevSprite.enabled = false;
		this.PrevSprite.collider.enabled = false;

	} // public void DestroyInGameEvent()
	
	// timer ani update function
	private void TimerAniUpdate()
	{
		// if started timer
		if( bStartTimer )
		{
			// 5~4 timer event
			if( 4f <= this.StartGameTimer )
			{
				// Both banners start sliding on the same frame. Their own state machines below
				// then run on their own, independently of the timer phases.
				if( nAniOrder == 0 )
				{
					nAniOrder = 1;
				
					this.nStageAniType = 1;
					this.nLevelAniType = 1;
				
				} // if( nAniOrder == 0 )
			
			} // if( 4f <= this.StartGameTimer )
			// 4~3 timer event
			else if( 3f <= this.StartGameTimer )
			{
				if( nAniOrder == 1 )
				{
					// removed sprite
					this.SelectedLevelThemaSprite.enabled = false;
					this.SelectedLevelSprite.enabled = false;
					this.SelectedLevelLabel.enabled = false;
				
					nAniOrder = 2;
				
					this.nScaleType = 1;
					this.nAlphaType = 1;
				
					this.fCurrentScaleFactor = 1f;
					this.fAlphaFactor = 1f;

					this.StartCountSprite.spriteName = MainRootTextureNameList.UI_StartNumber03.ToString();
				
					Vector3 tmp = this.StartCountSprite.transform.localScale;
					// DefaultScale holds the base size of this count image. The shrink step below
					// multiplies it by fCurrentScaleFactor, so it has to be set before the scale
					// factor starts falling.
					this.DefaultScale.x = 85f;
					this.DefaultScale.y = 128f;
				
					tmp.x = this.DefaultScale.x * this.fCurrentScaleFactor;
					tmp.y = this.DefaultScale.y * this.fCurrentScaleFactor;
				
					this.StartCountSprite.transform.localScale = tmp;
					
					this.StartCountSprite.alpha = this.fAlphaFactor;
					
					this.StartCountSprite.enabled = true;
				
				} // if( nAniOrder == 1 )
			
			} // else if( 3f <= this.StartGameTimer )
			// 3~2 timer event
			else if( 2f <= this.StartGameTimer )
			{
				if( nAniOrder == 2 )
				{
					nAniOrder = 3;
				
					this.nScaleType = 1;
					this.nAlphaType = 1;
				
					this.fCurrentScaleFactor = 1f;
					this.fAlphaFactor = 1f;

					this.StartCountSprite.spriteName = MainRootTextureNameList.UI_StartNumber02.ToString();
				
					Vector3 tmp = this.StartCountSprite.transform.localScale;
					this.DefaultScale.x = 84f;
					this.DefaultScale.y = 126f;
				
					tmp.x = this.DefaultScale.x * this.fCurrentScaleFactor;
					tmp.y = this.DefaultScale.y * this.fCurrentScaleFactor;
				
					this.StartCountSprite.transform.localScale = tmp;
					
					this.StartCountSprite.alpha = this.fAlphaFactor;
					
					this.StartCountSprite.enabled = true;
				
				} // if( nAniOrder == 2 )
			
			} // else if( 2f <= this.StartGameTimer )
			// 2~1 timer event
			else if( 1f <= this.StartGameTimer )
			{
				if( nAniOrder == 3 )
				{
					nAniOrder = 4;
				
					this.nScaleType = 1;
					this.nAlphaType = 1;
				
					this.fCurrentScaleFactor = 1f;
					this.fAlphaFactor = 1f;

					this.StartCountSprite.spriteName = MainRootTextureNameList.UI_StartNumber01.ToString();
				
					Vector3 tmp = this.StartCountSprite.transform.localScale;
					this.DefaultScale.x = 58f;
					this.DefaultScale.y = 124f;
				
					tmp.x = this.DefaultScale.x * this.fCurrentScaleFactor;
					tmp.y = this.DefaultScale.y * this.fCurrentScaleFactor;
				
					this.StartCountSprite.transform.localScale = tmp;
					
					this.StartCountSprite.alpha = this.fAlphaFactor;

					this.StartCountSprite.enabled = true;
				
				} // if( nAniOrder == 3 )
			
			} // else if( 1f <= this.StartGameTimer )
			// 1~0 timer event
			else
			{
				if( nAniOrder == 4 )
				{
					nAniOrder = 5;
				
					// The final "start" image is shown at full size and opacity. Scale and alpha
					// animation are switched off for it, so it stays fixed until the timer ends
					// and the sprite is hidden.
					this.nScaleType = 0;
					this.nAlphaType = 0;
				
					this.fCurrentScaleFactor = 1f;
					this.fAlphaFactor = 1f;

					this.StartCountSprite.spriteName = MainRootTextureNameList.UI_start.ToString();
				
					Vector3 tmp = this.StartCountSprite.transform.localScale;
				
					tmp.x = 308f * this.fCurrentScaleFactor;
					tmp.y = 108f * this.fCurrentScaleFactor;
				
					this.StartCountSprite.transform.localScale = tmp;
					
					this.StartCountSprite.alpha = this.fAlphaFactor;

					this.StartCountSprite.enabled = true;
				
				} // if( nAniOrder == 4 )
			
			} // else
		
		} // if( bStartTimer )
		
		// stage sprite anim update
		if( nStageAniType == 1 )
		{
			float Offset = 1600f * Time.smoothDeltaTime;
			this.fStageCurrentPosX += Offset;
			// The stage banner moves right at 1600 units per second and overshoots its end point
			// by 50. State 2 then brings it back, which gives a small bounce. Example: it goes
			// from -90 to 450, then returns to 400.
			if( this.fStageCurrentPosX >= this.fStageEndPosX + 50f )
			{
				this.fStageCurrentPosX = this.fStageEndPosX + 50f;
				this.nStageAniType = 2;
			
			} // if( this.fStageCurrentPosX >= this.fStageEndPosX + 50f )
			
			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;
		
		} // if( nStageAniType == 1 )
		else if( nStageAniType == 2 )
		{
			float Offset = 1600f * Time.smoothDeltaTime;
			this.fStageCurrentPosX -= Offset;
			// Coming back, the position is clamped to the end point and the state becomes 3. In
			// state 3 nothing moves any more.
			if( this.fStageEndPosX >= this.fStageCurrentPosX )
			{
				this.fStageCurrentPosX = this.fStageEndPosX;
				this.nStageAniType = 3;
			
			} // if( this.fStageEndPosX >= this.fStageCurrentPosX )
			
			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;
		
		} // else if( nStageAniType == 2 )
		
		// level sprite anim update
		if( nLevelAniType == 1 )
		{
			float Offset = 1600f * Time.smoothDeltaTime;
			this.fLevelCurrentPosX -= Offset;
			// The level banner mirrors the stage banner. It moves left past its end point by 60,
			// then returns. The sprite and the label share one x so that they move together.
			if( this.fLevelCurrentPosX <= this.fLevelEndPosX - 60f )
			{
				this.fLevelCurrentPosX = this.fLevelEndPosX - 60f;
				this.nLevelAniType = 2;
			
			} // if( this.fLevelCurrentPosX <= this.fLevelEndPosX - 60f )
			
			Vector3 tmp = this.SelectedLevelSprite.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelSprite.transform.localPosition = tmp;
		
			tmp = this.SelectedLevelLabel.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelLabel.transform.localPosition = tmp;
		
		} // if( nLevelAniType == 1 )
		else if( nLevelAniType == 2 )
		{
			float Offset = 1600f * Time.smoothDeltaTime;
			this.fLevelCurrentPosX += Offset;
			if( this.fLevelEndPosX <= this.fLevelCurrentPosX )
			{
				this.fLevelCurrentPosX = this.fLevelEndPosX;
				this.nLevelAniType = 3;
			
			} // if( this.fLevelEndPosX <= this.fLevelCurrentPosX )
			
			Vector3 tmp = this.SelectedLevelSprite.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelSprite.transform.localPosition = tmp;
		
			tmp = this.SelectedLevelLabel.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelLabel.transform.localPosition = tmp;
		
		} // else if( nLevelAniType == 2 )
		
		// sprite scale update
		if( nScaleType == 1 )
		{
			// At 1.2 per second, the scale falls from 1 to the floor of 0.1 in 0.75 s, within the
			// one second each count image is shown. The floor keeps the sprite from reaching zero
			// size.
			float Offset = 1.2f * Time.smoothDeltaTime;
			this.fCurrentScaleFactor -= Offset;
			if( this.fCurrentScaleFactor <= 0.1f )
			{
				this.fCurrentScaleFactor = 0.1f;
				this.nScaleType = 2;
			
			} // if( this.fCurrentScaleFactor <= 0.1f )
			
			Vector3 tmp = this.StartCountSprite.transform.localScale;
			tmp.x = this.DefaultScale.x * this.fCurrentScaleFactor;
			tmp.y = this.DefaultScale.y * this.fCurrentScaleFactor;
			
			this.StartCountSprite.transform.localScale = tmp;
		
		} // if( nScaleType == 1 )
		
		// sprite alpha update
		if( nAlphaType == 1 )
		{
			// The alpha falls from 1 to 0 in about 0.83 s. State 2 leaves the sprite fully
			// transparent until the next phase sets the alpha back to 1.
			float Offset = 1.2f * Time.smoothDeltaTime;
			this.fAlphaFactor -= Offset;
			if( this.fAlphaFactor <= 0.0f )
			{
				this.fAlphaFactor = 0.0f;
				this.nAlphaType = 2;
			
			} // if( this.fAlphaFactor <= 0.0f )
			
			this.StartCountSprite.alpha = this.fAlphaFactor;
		
		} // if( nAlphaType == 1 )
		
	} // void TimerAniUpdate()
	
	// set monster load function
	public void SetMonsterLoadGame()
	{
		// Only the first call after Release has any effect. Later calls do nothing until Release
		// clears the flag again.
		if( !this.bStartMonsterLoad )
		{
			this.bStartMonsterLoad = true;
			
			this.SetStartGame();
		
		} //  if( !this.bStartMonsterLoad )
	
	} // public void SetMonsterLoadGame()
	
	// set start game function
	private void SetStartGame()
	{
		// current status is standby
		if( this.bStartMonsterLoad && !this.bStartTimer )
		{
			// if not display help event
			if( !MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
			{
				this.bStartTimer = true;
			
			} // if( !MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
			// if display help event
			else
			{
				// empty help data of level
				if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length == 0 )
				{
					// help event off
					MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent = false;
					
					GameObject tmp = GameObject.Find( "Player" );
					PlayerManager PlayScript = tmp.GetComponent< PlayerManager >();

					PlayScript.CharacterWaitAniPlay();

					this.bStartTimer = true;
				
				} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length == 0 )
			
			} // else
		
		} // if( this.bStartMonsterLoad && !this.bStartTimer )
	
	} // private void SetStartGame()
	
	// release 
	public void Release()
	{
		// Release puts every animation and countdown state back to its start values, so that the
		// next level's wait screen plays from the beginning.
		this.StartGameTimer = 5f;

		this.nAniOrder = 0;
		this.nStageAniType = 0;
		this.nLevelAniType = 0;

		this.nScaleType = 0;
		this.nAlphaType = 0;

		this.fCurrentScaleFactor = 1f;
		this.fAlphaFactor = 1f;

		this.bStartMonsterLoad = false;

		// level help back sprite destroy
		this.LevelhelpBackSprite.enabled = false;
		this.LevelhelpBackSprite.collider.enabled = false;

		// level help sprite destroy
		this.LevelHelpSprite.enabled = false;

		// close button destroy
		this.CloseSprite.enabled = false;
		this.CloseSprite.collider.enabled = false;

		// prev button sprite destroy
		this.PrevSprite.enabled = false;
		this.PrevSprite.collider.enabled = false;

		// next button sprite destroy
		this.NextSprite.enabled = false;
		this.NextSprite.collider.enabled = false;
		
		this.SelectedLevelLabel.enabled = false;
		this.SelectedLevelSprite.enabled = false;
		this.SelectedLevelThemaSprite.enabled = false;
		this.StartCountSprite.enabled = false;
		
		// Re-arming bHelpEvent makes Update send the wait event again for the new level.
		bHelpEvent = true;
		bStartTimer = false;
		
		this.nCurrentHelpPage = 0;
		
		// The help overlay is set up only when the level asks for help and has pictures. The empty
		// case is handled in SetStartGame.
		if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
		{
			// if level help image is exist
			if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length > 0 )
			{
				// set in game event
				SetInGameEvent();

			} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length > 0 )
		
		} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent )
		
		// These are the starting x values for the banners and their base end points before the
		// width adjustment. The stage banner comes in from the left side toward 400, and the level
		// banner comes in from the right side toward -400.
		this.fStageCurrentPosX = -90f;
		this.fStageEndPosX = 400f;
		this.fLevelEndPosX = -400f;
		this.fLevelCurrentPosX = 90f;

		// Fit the Unity internal camera ratio.
		int nCameraWidth = Screen.width;
		// The shift applies only when the pixel width exceeds 800. Narrower screens keep the base
		// end points of 400 and -400, whatever their aspect ratio.
		if( nCameraWidth > 800 )
		{
			// 5:3
			float fDefaultAspectRatio = 1.667f;
			float fAspectRatio = (float)Screen.width / (float)Screen.height;
			// Shifts the banner end points outward for screens wider than the 5:3 layout. Example:
			// at 1280x720 the ratio is 1.778, so 400 / 1.667 * 1.778 - 400 ≈ 26.6, and the stage
			// end moves to about 426.6 while the level end moves to about -426.6.
			float fLocalPosition = 400f / fDefaultAspectRatio * fAspectRatio - 400f;
			
			this.fStageEndPosX = this.fStageEndPosX + fLocalPosition;
			this.fLevelEndPosX = this.fLevelEndPosX - fLocalPosition;
			
		} // if( nCameraWidth > 800 )
		
		// boss stage
		if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].BossMonster )
		{
			this.SelectedLevelThemaSprite.spriteName = MainRootTextureNameList.boss_q_k.ToString();
			this.SelectedLevelThemaSprite.MakePixelPerfect();
			
			this.SelectedLevelSprite.spriteName = MainRootTextureNameList.boss.ToString();
			this.SelectedLevelSprite.MakePixelPerfect();
			
			this.SelectedLevelThemaSprite.enabled = true;
			this.SelectedLevelSprite.enabled = true;

			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;

			tmp = this.SelectedLevelSprite.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelSprite.transform.localPosition = tmp;
		
		} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].BossMonster )
		// rush stage
		else if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].RushGameMode )
		{
			// seasons changing
			if( MainRootScript.nCurrentLevel < 9 )
			{
				this.SelectedLevelThemaSprite.spriteName = MainRootTextureNameList.rush_snow.ToString();
			} // if( MainRootScript.nCurrentLevel < 9 )
			else
			{
				this.SelectedLevelThemaSprite.spriteName = MainRootTextureNameList.rush_q_k.ToString();
			} // else
			this.SelectedLevelThemaSprite.MakePixelPerfect();
			
			this.SelectedLevelSprite.spriteName = MainRootTextureNameList.rush.ToString();
			this.SelectedLevelSprite.MakePixelPerfect();
			
			this.SelectedLevelThemaSprite.enabled = true;
			this.SelectedLevelSprite.enabled = true;

			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;

			tmp = this.SelectedLevelSprite.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelSprite.transform.localPosition = tmp;

		} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].RushGameMode )
		// bonus stage
		else if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].BonusGameMode )
		{
			this.SelectedLevelThemaSprite.spriteName = MainRootTextureNameList.bonus_q_k.ToString();
			this.SelectedLevelThemaSprite.MakePixelPerfect();
			
			this.SelectedLevelSprite.spriteName = MainRootTextureNameList.bonus.ToString();
			this.SelectedLevelSprite.MakePixelPerfect();
			
			this.SelectedLevelThemaSprite.enabled = true;
			this.SelectedLevelSprite.enabled = true;

			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;

			tmp = this.SelectedLevelSprite.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelSprite.transform.localPosition = tmp;

		} // else if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].BonusGameMode )
		// normal stage
		else
		{
			this.SelectedLevelThemaSprite.spriteName = MainRootTextureNameList.UI_Start_level_font.ToString();
			this.SelectedLevelThemaSprite.MakePixelPerfect();
	
			// Levels are grouped nine to a stage, and both numbers are shown starting from 1.
			// Example: nCurrentLevel 10 gives stage 10 / 9 + 1 = 2 and level 10 % 9 + 1 = 2, so
			// the label reads "2 - 2".
			int nStageNumber = MainRootScript.nCurrentLevel / 9 + 1;
			int nLevelNumber = MainRootScript.nCurrentLevel % 9 + 1;

			this.SelectedLevelLabel.text = nStageNumber.ToString() + " - " + nLevelNumber.ToString();
	
			this.SelectedLevelThemaSprite.enabled = true;
			this.SelectedLevelLabel.enabled = true;

			Vector3 tmp = this.SelectedLevelThemaSprite.transform.localPosition;
			tmp.x = this.fStageCurrentPosX;
			this.SelectedLevelThemaSprite.transform.localPosition = tmp;

			tmp = this.SelectedLevelLabel.transform.localPosition;
			tmp.x = this.fLevelCurrentPosX;
			this.SelectedLevelLabel.transform.localPosition = tmp;

		} // else

	} // void Release()

	// get sprite object component
	private UISprite GetSpriteObjectComponent( string ObjectName )
	{
		// This expects an active object with the given name that carries the requested component.
		GameObject Target = GameObject.Find( ObjectName );
		return Target.GetComponent< UISprite > ();

	} // private UISprite GetSpriteObjectComponent( string ObjectName )
	
	// get label object component
	private UILabel GetLabelObjectComponent( string ObjectName )
	{
		GameObject Target = GameObject.Find( ObjectName );
		return Target.GetComponent< UILabel > ();

	} // private UILabel GetLabelObjectComponent( string ObjectName )
	
	// destroy wait page
	public void DestroyWaitPage()
	{
		// After this call, any method that touches the sprites needs SetMainGameWaitPage to be
		// called again first.
		this.CloseSprite = null;
		this.PrevSprite = null;
		this.NextSprite = null;
		this.LevelhelpBackSprite = null;
		this.LevelHelpSprite = null;
		this.SelectedLevelLabel = null;
		this.SelectedLevelSprite = null;
		this.SelectedLevelThemaSprite = null;
		this.StartCountSprite = null;

	} // public void DestroyWaitPage()

	// close press function
	public void OnClosePress()
	{
		this.CloseSprite.spriteName =
			MainHelpTextureNameLst.close_on.ToString();
	
	} // public void OnClosePress()
	
	// close release function
	public void OnCloseRelease()
	{
		this.CloseSprite.spriteName =
			MainHelpTextureNameLst.close.ToString();
	
	} // public void OnCloseRelease()
	
	// close click function
	public void OnCloseClick()
	{
		// Closing is ignored until the monster load has been reported. This prevents the countdown
		// from starting too early.
		if( !this.bStartMonsterLoad )
		{
			return;
		}

		// wait ani play
		GameObject tmp = GameObject.Find( "Player" );
		PlayerManager PlayScript = tmp.GetComponent< PlayerManager >();
		
		PlayScript.CharacterWaitAniPlay();

		// current help page index
		this.nCurrentHelpPage = 0;

		// help control off
		MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].ShowHelpEvent = false;

		// destroy in game event
		this.DestroyInGameEvent();
		
		// Starting the timer here replaces the start that SetStartGame skipped while help was
		// showing.
		bStartTimer = true;
			
	} // public void OnCloseClick()

	// prev press function
	public void OnPrevPress()
	{
		this.PrevSprite.spriteName =
			MainHelpTextureNameLst.back_key_on.ToString();
	
	} // public void OnPrevPress()

	// prev release function
	public void OnPrevRelease()
	{
		this.PrevSprite.spriteName =
			MainHelpTextureNameLst.back_key.ToString();
	
	} // public void OnPrevRelease()

	// prev click function
	public void OnPrevClick()
	{
		// next sprite active
		this.NextSprite.enabled = true;
		this.NextSprite.collider.enabled = true;

		// help page index -1
		this.nCurrentHelpPage--;
		
		// help image first
		if( this.nCurrentHelpPage <= 0 )
		{
			this.PrevSprite.enabled = false;
			this.PrevSprite.collider.enabled = false;

			this.nCurrentHelpPage = 0;
		
		} // if( this.nCurrentHelpPage <= 0 )
		
		// change level help image
		this.LevelHelpSprite.spriteName =
			MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName[ nCurrentHelpPage ].ToString();
	
		this.LevelHelpSprite.enabled = true;
		
	} // public void OnPrevClick()
		
	// next press function
	public void OnNextPress()
	{
		this.NextSprite.spriteName =
			MainHelpTextureNameLst.next_key_on.ToString();
	
	} // public void OnNextPress()
	
	// next release function
	public void OnNextRelease()
	{
		this.NextSprite.spriteName = 
			MainHelpTextureNameLst.next.ToString();
	
	} // public void OnNextRelease()
	
	// next help image click
	public void OnNextClick()
	{
		// prev sprite active
		this.PrevSprite.enabled = true;
		this.PrevSprite.collider.enabled = true;
		
		// help page index +1
		this.nCurrentHelpPage++;

		// help image last
		if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length - 1 <= nCurrentHelpPage )
		{
			// next sprite destroy
			this.NextSprite.enabled = false;
			this.NextSprite.collider.enabled = false;

			this.nCurrentHelpPage = MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length - 1;

		} // if( MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName.Length - 1 <= nCurrentHelpPage )
		
		// change level help image
		this.LevelHelpSprite.spriteName = 
			MainRootScript.LevelDesign[ MainRootScript.nCurrentLevel ].HelpTextureName[ nCurrentHelpPage ].ToString();
		
		this.LevelHelpSprite.enabled = true;

	} // public void OnNextClick()

	// set main game wait page
	public void SetMainGameWaitPage()
	{
		// Every sprite and the label must be found here before Release or any button handler runs,
		// since all of them use these references.
		this.CloseSprite = GetSpriteObjectComponent( "CloseSprite" );
		this.PrevSprite = GetSpriteObjectComponent( "PrevSprite" );
		this.NextSprite = GetSpriteObjectComponent( "NextSprite" );
		this.LevelhelpBackSprite = GetSpriteObjectComponent( "LevelhelpBackSprite" );
		this.LevelHelpSprite = GetSpriteObjectComponent( "LevelHelpSprite" );
		this.SelectedLevelLabel = GetLabelObjectComponent( "GameSelectedLevelLabel" );
		this.SelectedLevelSprite = GetSpriteObjectComponent( "GameSelectedLevelSprite" );
		this.SelectedLevelThemaSprite = GetSpriteObjectComponent( "GameSelectedLevelThemaSprite" );
		this.StartCountSprite = GetSpriteObjectComponent( "StartCountSprite" );

		// Release needs the references set just above.
		this.Release();

	} // public void SetMainGameWaitPage()

} // public class UIMainGameWait : MonoBehaviour
