/*
 * Animates a flash overlay on the slot. SlotFlashStart makes the overlay visible, and Update then
 * fades alpha toward 1 while shrinking it from double to normal scale. SlotFlashStop reverses the
 * direction; once the overlay is fully transparent at double scale, the renderer is turned off and
 * Update does nothing more. Each step is scaled by Global.frameRateOffset.
 */
using UnityEngine;

/// <summary>
/// スロットフラッシュ
/// </summary>
public class SlotFlash : MonoBehaviour
{
    const float FLASH_SPEED = 0.05f;

    const float SCALE_X = 10.40696f;
    const float SCALE_Z = 5.802423f;

	#region 変数
    Renderer    mRenderer;
    Transform   mTransform;

    float       mAlpha;
    bool        mSlotRot;
    float       mScale = 2f;
	#endregion


	#region メソッド
    /// <summary>
    /// The start.
    /// </summary>
    void Start()
    {
        mRenderer = renderer;
        mTransform = transform;

        mScale = 2;
        mAlpha = 0f;
        mRenderer.material.color = new Color(1f, 1f, 1f, mAlpha);
        mTransform.localScale = new Vector3(SCALE_X * mScale, 1.041468f, SCALE_Z * mScale);
    }


    /// <summary>
    /// The update.
    /// </summary>
    void Update()
    {
        if (!mRenderer.enabled)
        {
            return;
        }

        if (mSlotRot)
        {
            if (mAlpha < 1f)
            {
                // Example: with frameRateOffset 1, each frame adds 0.05, so the flash reaches full
                // alpha and normal scale after about 20 frames. A value can pass its limit by one
                // step before it is clamped on the next frame.
                mAlpha += FLASH_SPEED * Global.frameRateOffset;
            }
            else
            {
                mAlpha = 1f;
            }

            if (mScale > 1f)
            {
                mScale -= FLASH_SPEED * Global.frameRateOffset;
            }
            else
            {
                mScale = 1f;
            }
        }
        else
        {
            if (mAlpha > 0f)
            {
                mAlpha -= FLASH_SPEED * Global.frameRateOffset;
            }
            else
            {
                mAlpha = 0f;
            }

            if (mScale < 2f)
            {
                mScale += FLASH_SPEED * Global.frameRateOffset;
            }
            else
            {
                mScale = 2f;
            }
        }

        mRenderer.material.color = new Color(1f, 1f, 1f, mAlpha);
        mTransform.localScale = new Vector3(SCALE_X * mScale, 1.041468f, SCALE_Z * mScale);

        // Turning the renderer off here makes the early return at the top skip every later frame
        // until SlotFlashStart turns it on again.
        if (mAlpha <= 0f && mScale >= 2f)
        {
            mRenderer.enabled = false;
        }
    }

    /// <summary>
    /// The slot flash start.
    /// </summary>
    /// <param name="index">
    /// The index.
    /// </param>
    public void SlotFlashStart(int index = 1)
    {
        // An index of -1 means no flash; any other value, including the default 1, restarts the
        // flash from transparent at double scale.
        if (index == -1)
        {
            return;
        }

        mAlpha = 0f;
        mScale = 2;
        mSlotRot = true;
        mRenderer.enabled = true;
        mRenderer.material.color = new Color(1f, 1f, 1f, mAlpha);
    }

    /// <summary>
    /// The slot flash stop.
    /// </summary>
    public void SlotFlashStop()
    {
        // Only reverses the direction; the renderer stays on until the fade-out finishes in
        // Update.
        mSlotRot = false;
    }
	#endregion
}
