/*
 * Keeps a game clock anchored to a time server and uses it to refill coins over time. Until
 * Global.connectTimeServer is true, Update requests the time server every connectSecWait seconds.
 * A good reply sets the clock and credits the seconds elapsed since the saved Global.haveCoinTime.
 * After that, the clock advances with Time.time in whole seconds, and Global.mConnect is raised
 * once the clock passes a day after the last connection or the jackpot time. Each frame, one full
 * wait period in Global.haveCoinTimeTotal turns into one coin; offline mode skips all of it.
 */
using UnityEngine;
using System;
using System.Collections;

public class TimeManager : MonoBehaviour {
	private	DateTime	timeServer = new DateTime();
	private	DateTime	timeLocal = new DateTime();
	private	DateTime	timeServerBack = new DateTime();
	private	DateTime	timeConect = new DateTime();
	private	DateTime	timeJackPotConect = new DateTime();
	
	private	float		valConnectSec = 0.0f;
	
	private	long		valTime;
	private	long		valTimeBack;
	private	int			mNowDay = 1;

	public	float	connectSecWait = 1.0f;
	// Use this for initialization
	void Start () {
		if( Global.IsInit(true) ){
			Global.SetupForInit();
			Global.ReloadSetupForMainGame();
		}
		
		// RestartConnect zeroes valConnectSec, so the first request goes out on the first Update.
		RestartConnect();
		
		if( String.IsNullOrEmpty(Global.lastConectTime) ){
			Global.lastConectTime = SaveManager.lastConnectTime;
		}
		if( Global.mOfflineMode == false ){
			// Stored times are 14-digit yyyyMMddHHmmss strings; a shorter or non-numeric string
			// makes Substring or int.Parse throw. The connection deadline is one day after the
			// last connection.
			timeConect = new DateTime( int.Parse(Global.lastConectTime.Substring(0, 4)), int.Parse(Global.lastConectTime.Substring(4, 2)), int.Parse(Global.lastConectTime.Substring(6, 2)), int.Parse(Global.lastConectTime.Substring(8, 2)), int.Parse(Global.lastConectTime.Substring(10, 2)), int.Parse(Global.lastConectTime.Substring(12, 2)) ).AddDays(1);
			if( String.IsNullOrEmpty(Global.mJackPotCnnectTime) ){
				Global.mJackPotCnnectTime = SaveManager.jackPotTime;
			}
			timeJackPotConect = new DateTime( int.Parse(Global.mJackPotCnnectTime.Substring(0, 4)), int.Parse(Global.mJackPotCnnectTime.Substring(4, 2)), int.Parse(Global.mJackPotCnnectTime.Substring(6, 2)), int.Parse(Global.mJackPotCnnectTime.Substring(8, 2)), int.Parse(Global.mJackPotCnnectTime.Substring(10, 2)), int.Parse(Global.mJackPotCnnectTime.Substring(12, 2)) );
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( Global.mOfflineMode == true ){	return;		}
	
		if(
			Global.connectTimeServer == false
		){
			valConnectSec -= Time.deltaTime;
			if( valConnectSec < 0.0f ){
				valConnectSec += connectSecWait;
				StartCoroutine( connectServer(ResList_Common.Url_TimeServer) );
			}
		}
		else{
			valTime = (long)Time.time;
			if( valTime != valTimeBack ){
				// Time.time is truncated to whole seconds and only the change is applied. For
				// example, going from 41.9 to 42.0 advances the clock by 1 second.
				long lwork = valTime -valTimeBack;
				valTimeBack = valTime;
				DateTime	timeWork = timeLocal.AddSeconds( lwork );
				
				Global.haveCoinTime = long.Parse(timeWork.ToString("yyyyMMddHHmmss"));
				
				// secDiff equals lwork, so the coin timer gains exactly the seconds the clock
				// advanced.
				TimeSpan sapn = timeWork - timeLocal;
				double secDiff = sapn.TotalSeconds;
				Global.haveCoinTimeTotal += secDiff;
				timeLocal = timeWork;
				mNowDay = timeLocal.Day;
			}
			if( (timeConect - timeLocal).TotalSeconds <= (double)0.0f ){
				Global.mConnect = true;
			}
			if( (timeJackPotConect - timeLocal).TotalSeconds <= (double)0.0f ){
				Global.mConnect = true;
			}
		}
		// With a wait of 300 and a reduction of 60, every 240 accumulated seconds yields one coin.
		// Only one period is consumed per frame, so a large catch-up pays out over several frames.
		// Reaching the max plus bonus discards the remaining seconds.
		if( Global.haveCoinTimeTotal >= (Global.haveCoinAddWait-Global.mSpRecoveryCoinTimeReduction)){
			Global.haveCoinTimeTotal -= (Global.haveCoinAddWait-Global.mSpRecoveryCoinTimeReduction);
			Global.haveCoin += 1;
			if( Global.haveCoin >= Global.haveCoinMax +Global.mSpHaveCoinMaxAdd ){
				Global.haveCoinTimeTotal = 0.0f;
			}
		}
	}
	public	void	RestartConnect(){
		Global.connectTimeServer = false;
		Global.connectErrorServer = false;
		valConnectSec = 0.0f;
	}
	private	IEnumerator	connectServer(string url)	{
        WWW www = new WWW(url);
        yield return www;

        if( www.error == null ){
        	if( www.text.Length > 0 ){
				timeServer = new DateTime( int.Parse(www.text.Substring(0, 4)), int.Parse(www.text.Substring(4, 2)), int.Parse(www.text.Substring(6, 2)), int.Parse(www.text.Substring(8, 2)), int.Parse(www.text.Substring(10, 2)), int.Parse(www.text.Substring(12, 2)) );
				timeLocal = timeServer;
				// Server time minus the saved time is credited to the coin timer, which covers the
				// period the game was not running.
				if( Global.haveCoinTime > 0 ){
					string	checkTime = Global.haveCoinTime.ToString();
					timeServerBack = new DateTime( int.Parse(checkTime.Substring(0, 4)), int.Parse(checkTime.Substring(4, 2)), int.Parse(checkTime.Substring(6, 2)), int.Parse(checkTime.Substring(8, 2)), int.Parse(checkTime.Substring(10, 2)), int.Parse(checkTime.Substring(12, 2)) );
					TimeSpan timeWork = timeServer - timeServerBack;
					double secDiff = timeWork.TotalSeconds;
					Global.haveCoinTimeTotal += secDiff;
					
					// valTimeBack is synced to now so the next Update does not count seconds that
					// were just credited.
					valTime = (long)Time.time;
					valTimeBack = valTime;
				}
				Global.haveCoinTime = long.Parse(www.text);

				Global.connectTimeServer = true;
				Global.connectErrorServer = false;
			}
			else{
				// Failures leave connectTimeServer false, so Update keeps retrying every
				// connectSecWait seconds.
				Global.connectTimeServer = false;
				Global.connectErrorServer = true;
				
				yield break;
			}
        }
        else{
			Global.connectTimeServer = false;
			Global.connectErrorServer = true;
			
			yield break;
        }
	}
	/// <summary>
	/// Returns the clock's day of month; it stays 1 until the first tick after connecting.
	/// </summary>
	public	int	Day {
		get {
			return mNowDay;
		}
	}
}
