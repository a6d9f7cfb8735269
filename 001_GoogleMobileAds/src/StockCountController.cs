/*
 * Slides a coin-count panel in and out along x by easing an angle between 0 (shown) and π/2
 * (hidden). Start builds the panel from the StockCount prefab under this transform and sets up the
 * NumberStringEx on the same object. Each Update moves the panel and copies the public number into
 * the display. The show setter starts a slide, while ResetShow jumps straight to a state.
 */
using UnityEngine;

public class StockCountController : MonoBehaviour {
	private	NumberStringEx	numberString;

	private	Transform	mTransform;
	private	float		valAngleCnt;
	private	float		valAngleCntForTarget;
	private	float		valAngleSpeed;
	private	float		mPosX;

	public	float	offsetPosX;
	public	float	offsetPosY;
	public	float	offsetPosZ;
	private	float	valAngleSpeedMax = 0.5f;

	public	long	number;
	private	bool	flgShow = true;

	void Start () {
		if( Global.IsInit(true) ){
			Global.SetupForInit();
			Global.ReloadSetupForMainGame();
		}
		
		mTransform = transform;
		// mPosX is the world x of a point 30 scaled pixels in from the screen's right edge at
		// depth 11.8; it is used as a lower bound for the panel's x.
		Vector3	vecWork = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width-30*Global.GetWidthOfScreenRatio(true), Screen.height-30*Global.GetHeightOfScreenRatio(true), 11.8f) );
		mPosX = vecWork.x;

		GameObject objWork = (GameObject)Resources.Load("Prefabs/StockCount");
		GameObject	objGhild = (GameObject)Instantiate( objWork, new Vector3(103.4f, 2.5f, 0.0f), Quaternion.identity );
		objGhild.transform.parent = mTransform;
		objGhild.transform.rotation = Quaternion.AngleAxis(8.7f, Vector3.right) * Quaternion.AngleAxis(346.0f, Vector3.up) * Quaternion.AngleAxis(0.0f, Vector3.forward);
		
		numberString = (NumberStringEx)GetComponent("NumberStringEx");
		numberString.InitNumber( new Vector3(103.0f, 0.1f, -3.3f), new Vector3(0.75f, 0.95f, 1.0f), 3.0f, 5, false, false );
		numberString.animeFinenessForScroll = 5.0f;
		numberString.number = Global.haveCoin;
		
		mTransform.rotation = Quaternion.AngleAxis(0.0f, Vector3.left) * Quaternion.AngleAxis(20.0f, Vector3.up);
		offsetPosX = 101.3f;
		offsetPosY = -8.0f;
		offsetPosZ = -19.2f;
		
		ResetShow(false);
	}
	
	void Update () {
		UpdateForAnime();
		numberString.number = number;
	}

	private	void	UpdateForAnime(){
		// With the speed at rest, this picks a direction toward the target at 0.5 rad/s, so a π/2
		// slide takes about 3.1 seconds. Once the target is reached or passed, the angle snaps to
		// it and the speed returns to 0.
		if( valAngleSpeed == 0.0f ){
			if( valAngleCnt > valAngleCntForTarget ){
				valAngleSpeed = -valAngleSpeedMax;
			}
			else if( valAngleCnt < valAngleCntForTarget ){
				valAngleSpeed = valAngleSpeedMax;
			}
		}
		else if( valAngleSpeed > 0 ){
			if( valAngleCnt >= valAngleCntForTarget ){
				valAngleCnt = valAngleCntForTarget;
				valAngleSpeed = 0;
			}
		}
		else if( valAngleSpeed < 0 ){
			if( valAngleCnt <= valAngleCntForTarget ){
				valAngleCnt = valAngleCntForTarget;
				valAngleSpeed = 0;
			}
		}
		valAngleCnt += valAngleSpeed *Time.deltaTime;
	
		float	valAngle = valAngleCnt;
		float	max = 2.0f * Mathf.PI;
		if( valAngle < 0 ){	valAngle += max;	}
		if( valAngle >= max ){	valAngle -= max;	}
		
		// For example, an angle of 0 gives x = 101.3 - 30 + 30 = 101.3 (shown), and π/2 gives
		// 131.3 (hidden). The result is raised to mPosX if that is larger.
		float	val = Mathf.Cos(valAngleCnt) *30.0f;
		float posX = offsetPosX - val +30.0f;
		if( mPosX >= posX ){
			posX = mPosX;
		}
		mTransform.position = new Vector3( posX, offsetPosY, offsetPosZ );
	}
	
	public	void	ResetShow( bool	show ){
		if( show ){
			valAngleCnt = 0.0f;
			valAngleCntForTarget = 0.0f;
		}
		else{
			valAngleCntForTarget = Mathf.PI / 2.0f;
			valAngleCnt = valAngleCntForTarget;
		}
		flgShow = show;
	}

	public	bool	show {
		get {
			return flgShow;
		}
		set {
			// Setting the current value again does nothing, so a slide in progress is not
			// restarted. Otherwise the angle is reset to the opposite end, so each change slides
			// the full distance.
			if( flgShow == value ){	return;	}
			flgShow = value;
			if( flgShow ){
				valAngleCnt = Mathf.PI / 2.0f;
				valAngleCntForTarget = 0.0f;
			}
			else{
				valAngleCnt = 0.0f;
				valAngleCntForTarget = Mathf.PI / 2.0f;
			}
		}
	}
	
}
