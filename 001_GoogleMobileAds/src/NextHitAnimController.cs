/*
 * Sits on each preview prefab and serves its animation clips. Its public methods play particles,
 * sound effects and voice lines, and raise or clear three flags. NewNextHit reads the flags
 * through IsStopSlot, IsInitSlot and GetScreenFlash and clears them with the Init methods, so each
 * flag stays raised until that caller resets it. The sound manager is looked up by name on first
 * use and then kept in one field shared by all the sound methods.
 */
using UnityEngine;

public class NextHitAnimController : MonoBehaviour {

    /// <summary>
    /// Cached on the first PlayParticle call.
    /// </summary>
    private ParticleSystem mParticle;

    private bool mStopSlot;     // スロット停止
    private bool mSlotInit;     // スロット立ち上げ開始時に予告を削除するので破棄フラグ回収
    private bool mScreenFlash;  // バーのフラッシュ演出

    /// <summary>
    /// Found lazily by the sound methods; it stays null until one of them runs.
    /// </summary>
    SoundManager soundManager;

	// Use this for initialization
	void Start () {
	
	}

    //
    //
    // 外部メソッド
    //
    //

    public void PlayParticle()
    {
        // The first call finds the child NextHit_Hibana, caches its ParticleSystem and stops it
        // before the first Play. Later calls only Play.
        if(null == mParticle)
        {
            mParticle = this.transform.FindChild("NextHit_Hibana").gameObject.particleSystem;
            mParticle.Stop();
        }
        mParticle.Play();
    }

    /// <summary>
    /// Plays MAGI_FINISH once, using the same cached sound manager as the event methods below.
    /// </summary>
    public void AllRotSePlay()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            // Looked up by GameObject name; the component found is kept for later calls of any
            // sound method.
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        soundManager.PlayOneShotForSE(SE_PTN_TYPE.MAGI_FINISH);

    }

    //
    //
    // アニメーションイベント
    //

    // ガタガタ停止SE演出用
    public void PlaySeShakin()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_SHAKIN);
    }

    // 押すSE演出用
    public void PlaySePush()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP);
    }

    // 当たり時SE演出用
    public void PlaySeHit()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_HIT);
    }

    // 負け時SE演出用
    public void PlaySeLose()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        soundManager.PlayOneShotForSE(SE_PTN_TYPE.BATTLE_DROP_LOSE);
    }

    // Se止める演出用
    public void StopSe()
    {
        // サウンドコントローラー取得
        if (soundManager == null)
        {
            GameObject obj = GameObject.Find("Sound Manager");
            soundManager = (SoundManager)obj.GetComponent("SoundManager");
        }
        // Passes BATTLE_DROP to PlaySeStop, the same pattern PlaySePush plays.
        soundManager.PlaySeStop(SE_PTN_TYPE.BATTLE_DROP);
    }

    //テクスチャ差し替えイベント
    public void SetTex()
    {
        // Runs only when Global.exSlotRot is positive. It finds the instance by its '(Clone)'
        // name, which Unity gives to instantiated copies, so a NextHitBattle instance must be in
        // the scene.
        if(Global.exSlotRot > 0)
        {
            GameObject goAnim = GameObject.Find("NextHitBattle(Clone)").transform.FindChild("NextHit_Battle_Bonus").gameObject;
            // A texture loaded from Resources replaces the main texture of the renderer's
            // material.
            goAnim.renderer.material.mainTexture =  Resources.Load("Texture/NextHit/VS_NextHit_Bonus2") as Texture2D;
        }
    }
    
    // バー発生フラグを立てる
    public void PlayScreenFlash()
    {
        // Stays true until NewNextHit's fade completes and calls InitScreenFlash; while it is true
        // the white fade keeps stepping.
        mScreenFlash    = true;
    }

    // バーのフラッシュ演出再生中かどうか
    public bool GetScreenFlash()
    {
        return mScreenFlash;
    }

    // フラッシュ演出フラグを下ろす
    public void InitScreenFlash()
    {
        mScreenFlash    = false;
    }

    // ストップフラグ
    public void StopSlot()
    {
        // Read by NewNextHit.IsSlotStop and cleared through its SetStopSlot.
        mStopSlot   = true;
    }

    // ストップフラグ下ろす
    public void InitStopSlot()
    {
        mStopSlot   = false;
    }

    // 調整フラグ
    public void SetSlotInit()
    {
        // Read by NewNextHit.IsInitSlot and cleared through its SetInitSlot.
        mSlotInit   = true;
    }

    // 調整フラグ下かす
    public void InitSlotInit()
    {
        mSlotInit = false;
    }
    
    // ストップフラグ位置調整取得
    public bool IsStopSlot()
    {
        return mStopSlot;
    }

    // スロット調整位置取得
    public bool IsInitSlot()
    {
        return mSlotInit;
    }

	/// <summary>
	/// Each voice method plays one fixed situation from VoiceData through the VoiceMan instance,
	/// always with true as the second argument. Unity animation events find public methods by name,
	/// so renaming one detaches any clip event that calls it.
	/// </summary>
	public void playMadokaSerif1(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachMadoka1, true);
	}
	public void playMadokaSerif2(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachMadoka2, true);
	}
	public void playMadokaSerif3(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachMadoka3, true);
	}

	public void playHomuraSerif1(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachHomura1, true);
	}
	public void playHomuraSerif2(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachHomura2, true);
	}
	public void playHomuraSerif3(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachHomura3, true);
	}
	public void playHomuraSerif4(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachHomura4, true);
	}
	public void playHomuraSerif5(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachHomura5, true);
	}

	public void playMamiSerif1(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachMami1, true);
	}
	public void playMamiSerif2(){
		VoiceMan voiceMan = VoiceMan.GetInstance();
		voiceMan.PlaySound(VoiceData.Situation.ReachMami2, true);
	}
    /// <summary>
    /// Same shape as the voice methods above, one situation per method.
    /// </summary>
    public void playKyokoSerif1()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachKyoko1, true);
    }
    public void playKyokoSerif2()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachKyoko2, true);
    }
    public void playKyokoSerif3()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachKyoko3, true);
    }
    public void playKyokoSerif4()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachKyoko4, true);
    }

    public void playSayakaSerif1()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachSayaka1, true);
    }
    public void playSayakaSerif2()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachSayaka2, true);
    }
    public void playSayakaSerif3()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachSayaka3, true);
    }
    public void playSayakaSerif4()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachSayaka4, true);
    }

    public void playCubeSerif1()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachCube1, true);
    }
    public void playCubeSerif2()
    {
        VoiceMan voiceMan = VoiceMan.GetInstance();
        voiceMan.PlaySound(VoiceData.Situation.ReachCube2, true);
    }
}
