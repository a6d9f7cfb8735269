/// <summary>
/// Plays a one-shot scale pop on this object's transform. StartAnime sets a 1.4x target, and each
/// Update first advances a small state machine, then eases the working scale toward the target and
/// writes it to localScale. Once the 1.4x target is reached, the state machine sets a 1x target
/// with slower easing and goes back to idle.
/// </summary>
public class HaveCoin : UnityEngine.MonoBehaviour
{
    public float animeEarlyFinishForScale;

    private bool flgAnimeForScale;
    private float valWorkScaleW = 1f;
    private float valWorkScaleH = 1f;
    public float scaleWidth = 1f;
    public float scaleHeight = 1f;
    public float animeFinenessForScale = 10f;
    private int valProc;
    private UnityEngine.Transform mTransform;
    public float scaleMulOfsW = 1f;
    public float scaleMulOfsH = 1f;

    private void Start()
    {
        mTransform = base.transform;
    }

    private void Update()
    {
        UpdateForProc();
        UpdateForAnime();
    }
    public void StartAnime()
    {
        valProc = 1;
    }
    private void UpdateForProc()
    {
        switch (valProc)
        {
            case 1:
                 scaleWidth = 1.4f;
                 scaleHeight = 1.4f;
                 animeFinenessForScale = 2f;
                 animeEarlyFinishForScale = 1f;
                 valProc = 2;
                break;
            case 2:
                // This waits until the grow has reached 1.4; with an early finish of 1, it snaps
                // there once within 0.01.
                if (IsAnimeForScale() == false)
                {
                     scaleWidth = 1f;
                     scaleHeight = 1f;
                     animeFinenessForScale = 20f;
                    animeEarlyFinishForScale = 0f;
                     valProc = 0;
                }
                break;
            default:
                break;
        }

    }
    private void UpdateForAnime()
    {
        float destW = this.scaleWidth;
        float destH = this.scaleHeight;
        // Each frame closes 1/steps of the remaining gap. For example, if steps is 2, the scale
        // goes 1 → 1.2 → 1.3. The clamp to 1 stops the scale from overshooting.
        float steps = (this.animeFinenessForScale == 0f) ? 1f : (this.animeFinenessForScale / Global.frameRateForAddCnt);
        if (steps < 1f)
        {
            steps = 1f;
        }
        this.valWorkScaleW += (destW - this.valWorkScaleW) / steps;
        this.valWorkScaleH += (destH - this.valWorkScaleH) / steps;
        // With an early finish of 0, there is no snap, so the scale reaches its target only when
        // the float steps land on it exactly.
        if (UnityEngine.Mathf.Abs(this.valWorkScaleW - destW) < (0.01f * this.animeEarlyFinishForScale))
        {
            this.valWorkScaleW = destW;
        }
        if (UnityEngine.Mathf.Abs(this.valWorkScaleH - destH) < (0.01f * this.animeEarlyFinishForScale))
        {
            this.valWorkScaleH = destH;
        }
        this.flgAnimeForScale = (destW == this.valWorkScaleW) && (destH == this.valWorkScaleH) ? false : true;
        UnityEngine.Vector2 scale = new UnityEngine.Vector2(this.valWorkScaleW, this.valWorkScaleH);
        // The offset multipliers apply after easing, and Z is fixed at 1.
        this.mTransform.localScale = new UnityEngine.Vector3(scale.x * this.scaleMulOfsW, scale.y * this.scaleMulOfsH, 1f);
    }

    public void ResetAnimeForScale()
    {
        // This jumps straight to the current target without easing.
        this.valWorkScaleW = this.scaleWidth;
        this.valWorkScaleH = this.scaleHeight;
    }

    public bool IsAnimeForScale()
    {
        return this.flgAnimeForScale;
    }
}
