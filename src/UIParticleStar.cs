/*
 * Spawns and animates a burst of 18 star sprites in the GUI. SetParticleStar builds one StarData
 * per star, instantiates the star prefab under the object named BoxStarAniObject and stores both
 * in StarDataList. ParticleStarUpdate is not a Unity message, so it runs only when something calls
 * it; each call moves every star sideways and up then down, cycles its sprite and, once it is
 * falling, shrinks and destroys it. DestroyParticleStar removes whatever stars remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarData
{
	public int TextureNumber;				// Texture number
	public int DrawTextureFrame;			// Draw texture frame
	public float DeltaTimeSec;				// Time
	/// <summary>
	/// Random interval of 0.05 to 0.1 seconds between sprite frame changes; DeltaTimeSec is
	/// compared against it.
	/// </summary>
	public float ChangeImageTimeSec;
	/// <summary>
	/// Multiplier of 0.8 to 2, applied to both horizontal and vertical movement.
	/// </summary>
	public float fSpeed;
	/// <summary>
	/// Horizontal amplitude; its sign, set per band in SetParticleStar, decides left or right
	/// drift.
	/// </summary>
	public float fSinSec;
	public float fCosSec;
	/// <summary>
	/// fCosSec scales vertical motion while CosTheta is under 90 degrees (rising), and fCosDownSec
	/// once it reaches 90 (falling).
	/// </summary>
	public float fCosDownSec;
	/// <summary>
	/// Angles in degrees: SinTheta starts at 0 and is clamped at 30, and CosTheta starts at 0 to 31
	/// and is clamped at 150.
	/// </summary>
	public float SinTheta;
	public float CosTheta;
	/// <summary>
	/// fScaleTimeSec accumulates time between shrink steps; ScaleFactor starts at 0.6 to 1.5 and
	/// multiplies the 32-unit base size.
	/// </summary>
	public float fScaleTimeSec;
	public float ScaleFactor;
	/// <summary>
	/// Current local position, rewritten every update, so it does not keep the spawn point.
	/// </summary>
	public Vector2 StartPosition;
	public GameObject ParticlesStar;
};


public class UIParticleStar : MonoBehaviour 
{
	const string strPath = "Prefabs/GUIPrefab/";
	[HideInInspector]
	public List<StarData> StarDataList = new List<StarData>();

	enum ParticleStarTextureName
	{
		star01, star02, star03, star04,
	};
	
	enum ParticleStarPrefabName
	{
		ParticleStarPrefab
	};
		
	/// <summary>
	/// Stars already removed by ParticleStarUpdate were destroyed there, so only live ones are
	/// handled here.
	/// </summary>
	public void DestroyParticleStar()
	{
		for(int i=0;i<StarDataList.Count;i++) {
			StarData TempFi = StarDataList[i];
			if( TempFi.ParticlesStar != null) {
				Destroy(TempFi.ParticlesStar);
				TempFi.ParticlesStar = null;
			}
		}
		
		StarDataList.Clear();
	}
	
	public void SetParticleStar(float fStartX, float fStartY, int nType)
	{		
		// Sets how many stars in each band of six get a positive fSinSec: 3 for type 0, 1 for type
		// 1, 5 for type 2 and 0 for any other type, which makes all of them negative.
		int SiSwitch = 0;
		switch(nType)
		{
		case 0:
				SiSwitch = 3;
			break;
		case 1:
				SiSwitch = 1;
			break;
		case 2:
				SiSwitch = 5;
			break;
		}
		
		GameObject BoxPivot = GameObject.Find( "BoxStarAniObject" );
				
		for(int i=0;i<18;i++) {
			StarData TempFi = new StarData();
			
			TempFi.DrawTextureFrame = 0;
			TempFi.DeltaTimeSec = 0f;
			TempFi.SinTheta = 0f;
			TempFi.CosTheta = Random.Range(0f, 31f);
			TempFi.ChangeImageTimeSec = Random.Range(0.05f, 0.1f);
			
			// The three bands are indices 0-5, 6-11 and 12-17, with amplitude ranges 0.5-1.5,
			// 1.5-2.5 and 2.5-3.5. Type 2 triples the positive stars and type 1 the negative ones;
			// for type 1, index 0 is positive and indices 1-5 are negative and tripled, so -1.0
			// becomes -3.0.
			if(i < (0+SiSwitch)) {
				TempFi.fSinSec = Random.Range(0.5f, 1.5f);
				
				if(nType == 2) {
					TempFi.fSinSec *= 3f;
				}
			}
			else if(i < 6) {
				TempFi.fSinSec = Random.Range(0.5f, 1.5f);
				TempFi.fSinSec = -TempFi.fSinSec;
				
				if(nType == 1) {
					TempFi.fSinSec *= 3f;
				}				
			}			

			else if(i < (6+SiSwitch)) {
				TempFi.fSinSec = Random.Range(1.5f, 2.5f);
				
				if(nType == 2) {
					TempFi.fSinSec *= 3f;
				}
			}
			else if(i < 12) {
				TempFi.fSinSec = Random.Range(1.5f, 2.5f);
				TempFi.fSinSec = -TempFi.fSinSec;
				
				if(nType == 1) {
					TempFi.fSinSec *= 3f;
				}				
			}

			else if(i < (12+SiSwitch)) {
				TempFi.fSinSec = Random.Range(2.5f, 3.5f);
				
				if(nType == 2) {
					TempFi.fSinSec *= 3f;
				}
			}
			else if(i < 18) {
				TempFi.fSinSec = Random.Range(2.5f, 3.5f);
				TempFi.fSinSec = -TempFi.fSinSec;
				
				if(nType == 1) {
					TempFi.fSinSec *= 3f;
				}				
			}

				
			TempFi.fCosSec = Random.Range(2f, 3f);
			TempFi.fCosDownSec = Random.Range(1.5f, 2.5f);
			
			TempFi.fSpeed = Random.Range(0.8f, 2f);
			
			TempFi.fScaleTimeSec = 0f;
			TempFi.ScaleFactor = Random.Range(0.6f, 1.5f);
			
			// Offsets accumulate in fStartX and fStartY, so each star lands up to 3 units from the
			// previous star, not from the given point.
			float fPosAdd = Random.Range(-3f, 3f);
			fStartX += fPosAdd;
			TempFi.StartPosition.x = fStartX;

			fPosAdd = Random.Range(-3f, 3f);
			fStartY += fPosAdd;
			TempFi.StartPosition.y = fStartY;			
			
			string strFull = strPath + ParticleStarPrefabName.ParticleStarPrefab.ToString();			
			// The prefab needs a UISprite and BoxStarAniObject must exist, or the next lines
			// throw.
			TempFi.ParticlesStar = (GameObject)Instantiate(Resources.Load(strFull));		
			TempFi.ParticlesStar.transform.parent = BoxPivot.transform;
			
			UISprite SpriteObj = TempFi.ParticlesStar.GetComponent<UISprite>();
			SpriteObj.depth = 3;
			
			Vector3 TmpPos = Vector3.zero;
			TmpPos.x = TempFi.StartPosition.x;
			TmpPos.y = TempFi.StartPosition.y;
			TmpPos.z = -2f;
		    TempFi.ParticlesStar.transform.localPosition = TmpPos;	 

			
			Vector3 TmpScale = TempFi.ParticlesStar.transform.localScale;	
			TmpScale.x = 32f*TempFi.ScaleFactor;
			TmpScale.y = 32f*TempFi.ScaleFactor;
			TempFi.ParticlesStar.transform.localScale = TmpScale;
			
			
			StarDataList.Add(TempFi);
		}		
	}
	
	public void ParticleStarUpdate()
	{
		for(int i=0;i<StarDataList.Count;i++) {
			StarData TempFi = StarDataList[i];
			
			// Degrees are converted to radians. With SinTheta clamped at 30 the sine is 0.5, so
			// the sideways drift settles at half of fSinSec.
			float fSingleMoveX = TempFi.fSinSec*Mathf.Sin((TempFi.SinTheta*3.141592f)/180f);
			float fSingleMoveY = 0f;
			
			float fGravity = 0f;
			
			// Below 90 degrees the cosine is positive and the star rises with a gravity factor of
			// 3; from 90 up to the 150 clamp it runs from 0 to -0.866 and the star falls.
			if(TempFi.CosTheta >= 90f) {
				fSingleMoveY = TempFi.fCosDownSec*Mathf.Cos((TempFi.CosTheta*3.141592f)/180f);
			}
			else {
				fSingleMoveY = TempFi.fCosSec*Mathf.Cos((TempFi.CosTheta*3.141592f)/180f);
				fGravity = 3f;
			}

			// Update
			TempFi.SinTheta += 600f*Time.smoothDeltaTime;
			TempFi.CosTheta += 200f*Time.smoothDeltaTime;
			  
			if( TempFi.SinTheta >= 30f) {			
				TempFi.SinTheta = 30f;
			}
			
			if(TempFi.CosTheta >= 150f) {
				TempFi.CosTheta = 150f;
			}
			
			// Example: fSinSec 1, fSpeed 1, settled sine 0.5 and a 0.016 s frame give 0.8 units to
			// the right.
			float PosX = fSingleMoveX * TempFi.fSpeed * Time.smoothDeltaTime*100f;
			TempFi.StartPosition.x += PosX;
			
			float PosY;
			if(fGravity > 0f) {
				PosY = fSingleMoveY * fGravity * TempFi.fSpeed * Time.smoothDeltaTime*100f;
			}
			else {
				PosY = fSingleMoveY * TempFi.fSpeed * Time.smoothDeltaTime*100f;
			}
				
			TempFi.StartPosition.y += PosY;
				


			// The frame index runs 0 to 3 and wraps, which maps to the sprite names star01 to
			// star04.
			TempFi.DeltaTimeSec += Time.smoothDeltaTime;
			if(TempFi.ChangeImageTimeSec <= TempFi.DeltaTimeSec) {
				TempFi.DeltaTimeSec = 0f;
				
				TempFi.DrawTextureFrame += 1;
				
				if(TempFi.DrawTextureFrame > (int)ParticleStarTextureName.star04) {
						TempFi.DrawTextureFrame = (int)ParticleStarTextureName.star01;
				}

				UISprite SpriteObj = TempFi.ParticlesStar.GetComponent<UISprite>();
			
				SpriteObj.spriteName = ((ParticleStarTextureName)((int)ParticleStarTextureName.star01+TempFi.DrawTextureFrame)).ToString();				
			}

			
			Vector3 TmpPos = Vector3.zero;
			TmpPos.x = TempFi.StartPosition.x;
			TmpPos.y = TempFi.StartPosition.y;
			TmpPos.z = -2f;
		    TempFi.ParticlesStar.transform.localPosition = TmpPos;	 		
			
			
			Vector3 TmpScale = TempFi.ParticlesStar.transform.localScale;	
			TmpScale.x = 32f*TempFi.ScaleFactor;
			TmpScale.y = 32f*TempFi.ScaleFactor;
			TempFi.ParticlesStar.transform.localScale = TmpScale;
				
			
			// Each shrink step needs more than 0.01 s of accumulated time and takes off 0.02, so a
			// factor of 1.5 needs 75 steps, at most one per call.
			if(TempFi.CosTheta >= 90f) {
				TempFi.fScaleTimeSec += Time.smoothDeltaTime;
				
				if(TempFi.fScaleTimeSec > 0.01f) {
					TempFi.fScaleTimeSec = 0f;
					
					TempFi.ScaleFactor -= 0.02f;
					
					// The StarData is taken out of the list here, so DestroyParticleStar never
					// sees it again.
					if(TempFi.ScaleFactor <= 0f) {
						TempFi.ScaleFactor = 0f;	
						
						Destroy(TempFi.ParticlesStar);
						TempFi.ParticlesStar = null;		
						
						StarDataList.Remove(TempFi);
					}
				}
			}
			
		}		
	}
}
