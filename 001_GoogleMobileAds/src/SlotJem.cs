/*
 * Pulses a subframe texture on the slot. SetJemTexture picks a texture by index from a fixed path
 * list and starts the pulse. Update then raises alpha to 1 and lowers it back to 0 in steps of
 * 0.05 per frame, over and over, until JemStop hides the renderer and resets alpha. An index of
 * -1, an index with an empty path or an index past the end of the list hides the renderer instead.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// スロットジュエル
/// </summary>
public class SlotJem : MonoBehaviour
{
    const float FLASH_SPEED = 0.05f;

    Texture     mTexture;

    /// <summary>
    /// Texture path for each index: indexes 0 and 1 hold empty strings and 2 to 7 name textures, so
    /// only 2 to 7 can show anything.
    /// </summary>
    ArrayList   mPathList;

    float       mAlpha;
    bool        mAlphaChange;
    bool        mSlotRot;

    Renderer    mRenderer;

    /// <summary>
    /// The start.
    /// </summary>
    void Start()
    {
        mPathList = new ArrayList();
        mPathList.Add(string.Empty);
        mPathList.Add(string.Empty);
        
        mPathList.Add("Texture/MainGame/01main_slot_subframe_madoka");
        mPathList.Add("Texture/MainGame/01main_slot_subframe_homura");
        mPathList.Add("Texture/MainGame/01main_slot_subframe_mami");
        mPathList.Add("Texture/MainGame/01main_slot_subframe_sayaka");
        mPathList.Add("Texture/MainGame/01main_slot_subframe_kyoko");
        mPathList.Add("Texture/MainGame/01main_slot_subframe_rainbow");

        mRenderer = renderer;
        // The transparent shader makes the alpha of the material color take effect; starting that
        // alpha at 0 keeps the jewel invisible until it pulses.
        mRenderer.material.shader = Shader.Find("Transparent/Diffuse");
        mRenderer.sharedMaterial.color = new Color(1f, 1f, 1f, 0f);
        
        mAlpha = 0f;
        mAlphaChange = false;
        mSlotRot = false;
    }

    /// <summary>
    /// The update.
    /// </summary>
    void Update()
    {
        if (!mSlotRot)
        {
            return;
        }

        // With no texture, for example when Resources.Load found nothing at the path, the renderer
        // is turned off on each frame.
        if (mRenderer.sharedMaterial.mainTexture == null)
        {
            mRenderer.enabled = false;
            return;
        }

        if (!mAlphaChange)
        {
            // Takes about 20 frames each way and, unlike SlotFlash, is not scaled by frame rate.
            if (mAlpha < 1f)
            {
                mAlpha += FLASH_SPEED;
            }
            else
            {
                mAlphaChange = true;
            }
        }
        else
        {
            if (mAlpha > 0f)
            {
                mAlpha -= FLASH_SPEED;
            }
            else
            {
                mAlphaChange = false;
            }
        }

        mRenderer.material.color = new Color(1f, 1f, 1f, mAlpha);
    }

    /// <summary>
    /// 設定するテクスチャを変更します
    /// </summary>
    /// <param name='index'>
    /// 変更する値
    /// </param>
    public void SetJemTexture(int index)
    {
        // An index of -1 hides the renderer but leaves mSlotRot and the texture as they were.
        if (index == -1)
        {
            mRenderer.enabled = false;
            return;
        }
        else if (!mRenderer.enabled)
        {
            mRenderer.enabled = true;
        }

        string path = GetTexturePath(index);

        // Indexes 0 and 1 give empty strings and out-of-range indexes give null; both cases hide
        // the renderer.
        if (string.IsNullOrEmpty(path))
        {
            mRenderer.enabled = false;
            return;
        }

        // Switching to a new index changes only the texture; alpha carries on with the pulse
        // already in progress.
        mSlotRot = true;
        mTexture = Resources.Load(path) as Texture;
        mRenderer.sharedMaterial.mainTexture = mTexture;
    }

    /// <summary>
    /// The jem stop.
    /// </summary>
    public void JemStop()
    {
        // Resets alpha so that the next SetJemTexture pulse starts from transparent.
        mTexture = null;
        mRenderer.enabled = false;
        mSlotRot = false;
        mAlpha = 0f;
    }
    
    /// <summary>
    /// The get texture path.
    /// </summary>
    /// <returns>
    /// The texture path.
    /// </returns>
    /// <param name='index'>
    /// Index.
    /// </param>
    private string GetTexturePath(int index)
    {
        if (mPathList.Count <= index)
        {
            return null;
        }

        return mPathList[index] as string;
    }
}
