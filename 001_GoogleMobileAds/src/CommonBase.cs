/*
 * Touch-driven UI elements built on shared display parameters. CommonBase.UpdatePush turns mouse
 * or touch input and the back key into push, action and long-push state, and fires callbacks with
 * the index it was given. CustomButton.Disp calls UpdatePush, picks a texture from that state, and
 * copies its parameters into a Sprite (plus an optional blinking highlight Sprite) each frame.
 * FooterButtons places two CustomButtons in the bottom corners, and ListButtons builds
 * CustomButtons from ListButtonInfo entries gathered by ListButtonTools. Push flags change only
 * inside UpdatePush, so IsPush and IsAction report the last call, which must come once per frame
 * before they are read.
 */
using UnityEngine;
using System.Collections;

//---------------------------------------------
// UI部品の基底：表示パラメータとタッチ判定
//---------------------------------------------
public class CommonBase : MonoBehaviour
{
    /// <summary>
    /// Receives the index passed to UpdatePush; for a CustomButton that is its index property.
    /// </summary>
    public delegate void CallBackFunc(int index);
    public delegate void delegateUpdateForButton(CustomButton button);

    public long depth;                          // 表示の奥行き（大きいほど手前）
    public float alphaColor = 1.0f;             // 透明度（目標値）
    public float offsetPosX;                    // 表示位置のオフセット
    public float offsetPosY;
    public float scaleWidth = 1.0f;             // 拡大率（目標値）
    public float scaleHeight = 1.0f;
    public float scaleWidthForText = 1.0f;      // 文字の拡大率
    public float scaleHeightForText = 1.0f;

    public float animeFineness;                 // 位置アニメの細かさ（0で即時）
    public float animeFinenessForAlpha;         // 透明度アニメの細かさ
    public float animeFinenessForScale;         // 拡大アニメの細かさ
    public float animeEarlyFinishForPos;        // 目標値の手前で終える幅（0.01単位）
    public float animeEarlyFinishForAlpha;
    public float animeEarlyFinishForScale;

    public string text;                         // 表示文字
    public GUIStyle textStyle;                  // 文字のスタイル
    public Vector2 textOffsetPosition;          // 文字位置のオフセット
    public Rect rectCoords = new Rect(0, 0, 1, 1);  // テクスチャの表示範囲（UV）

    public bool selectLocked;                   // 選択不可
    public CallBackFunc pushedCallBackFunc;     // 枠内で離した時
    public CallBackFunc delegateFirstPushedFunc;    // 押し始め（CustomButtonが呼ぶ）
    public CallBackFunc longPushedCallBackFunc; // 長押し
    public GL_HARD_KEY_TYPE hardKeyType;        // 反応するハードキー
    public string nextScene;                    // 遷移先シーン
    public bool nowPush;                        // このフレームで押されている
    public float touchOfsH;                     // タッチ判定の上下の広げ幅

    protected bool flgInit = true;              // 初回フラグ
    protected bool flgOutPush;                  // 枠外を押した

    private bool flgTouch;                      // 枠内で押してから離していない
    private bool flgAction;                     // 枠内で離した（またはハードキー）
    private bool flgLongPush;                   // 長押し済み
    private float valPushTime;                  // 押した時刻
    private int valPushIndex;                   // 押下判定のindex

    //---------------------------------------------
    // 押下状態の更新（rectはGUI座標、左上が原点）
    //---------------------------------------------
    public virtual void UpdatePush(Rect r, int index = 0)
    {
        // Result flags are per call: cleared first so IsAction only reports a release or key seen
        // in this call.
        flgAction = false;
        flgOutPush = false;
        // Recorded so IsPush(index) can tell which index the last update used.
        valPushIndex = index;

        // 選択不可なら押下を取り消す
        if (selectLocked)
        {
            // A lock also cancels a press in progress, so releasing after unlocking fires nothing.
            flgTouch = false;
            nowPush = false;
            return;
        }

        // 戻るキー：押して離したのと同じ扱い
        if (hardKeyType == GL_HARD_KEY_TYPE.BACK && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is the Android back key in Unity; it fires at once wherever the pointer is,
            // and clearing flgTouch keeps a pending touch release from firing a second action.
            flgTouch = false;
            nowPush = true;
            flgAction = true;
            if (pushedCallBackFunc != null) pushedCallBackFunc(index);
            return;
        }

        // GUI coordinates with the origin at top-left, so the hit test below compares against
        // GUI-space rects.
        Vector2 pos = GetTouchPosition();
        float x = r.x + offsetPosX;
        float y = r.y + offsetPosY;
        // The box is shifted by the same offsets used for display, with inclusive edges, and its
        // vertical range grows by touchOfsH on both sides; for r.y=100, height 80, touchOfsH 10, y
        // from 90 to 190 hits.
        bool flgIn = pos.x >= x && pos.x <= x + r.width && pos.y >= y - touchOfsH && pos.y <= y + r.height + touchOfsH;

        // 押し始め
        if (Input.GetMouseButtonDown(0))
        {
            // Only the press-down frame decides ownership: a press that starts outside and slides
            // in never sets flgTouch.
            flgTouch = flgIn;
            flgOutPush = !flgIn;
            flgLongPush = false;
            // Start time used to measure the long press.
            valPushTime = Time.time;
        }
        // Sliding out clears nowPush but keeps flgTouch, so sliding back in before release counts
        // as pushed again.
        nowPush = flgTouch && flgIn;

        // 長押し（0.5秒）
        if (nowPush && longPushedCallBackFunc != null && !flgLongPush && Time.time - valPushTime >= 0.5f)
        {
            // Fires once per press; pressed at t=2.0, it fires on the first call at or after
            // t=2.5. The flag also suppresses the release callback, but only when a long-press
            // callback is set.
            flgLongPush = true;
            longPushedCallBackFunc(index);
        }

        // 枠内で離した（長押しの後は除く）
        if (flgTouch && Input.GetMouseButtonUp(0))
        {
            // Any release ends tracking; the action fires only if released inside the box.
            flgTouch = false;
            if (flgIn && !flgLongPush)
            {
                flgAction = true;
                if (pushedCallBackFunc != null) pushedCallBackFunc(index);
            }
        }
    }

    // 押されているか
    public virtual bool IsPush()
    {
        return nowPush;
    }

    // 指定indexで押されているか
    public bool IsPush(int index)
    {
        // True only if pressed in the last UpdatePush and that call used this index.
        return nowPush && valPushIndex == index;
    }

    // このフレームで決定されたか（reset:読んだら下ろす）
    public bool IsAction(bool reset = false)
    {
        // With reset, a second read in the same frame returns false, so one release is handled
        // once.
        bool flg = flgAction;
        if (reset) flgAction = false;
        return flg;
    }

    // タッチ位置（GUI座標）
    public Vector2 GetTouchPosition()
    {
        // Flips y from Input's bottom-left origin; on a 1920-high screen, mouse y 1900 becomes 20.
        return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
    }

    // 初回フラグを下ろす
    public void ResetInit()
    {
        flgInit = false;
    }
}

/// <summary>
/// A textured button whose Disp both updates touch state and draws, so it must run every frame to
/// react to input.
/// </summary>
public class CustomButton : CommonBase
{
    /// <summary>
    /// Passed to UpdatePush and so to every callback.
    /// </summary>
    private int valIndex;                       // 連番
    private bool flgSelected;                   // 選択状態
    private bool flgDisabled;                   // Diasbled状態

    private Sprite sprBody;                     // Spriteオブジェクト
    private Sprite sprBodyHighlight;            // Spriteオブジェクトのハイライト用
    private Vector2 vecPosOfs = new Vector2(0f, 0f);    // 表示位置のオフセット

    private float valRotAngle;                  // 回転角度

    public Texture texNormal;                   // 通常時のテクスチャ
    public Texture texHighlight;                // 押下時のテクスチャ
    public Texture texSelect;                   // 選択時のテクスチャ
    public Texture texDisable;                  // Disable時のテクスチャ

    public float alphaBlink;                    // ブリンク時のアルファ値の増減値

    private Rect rectFrame = new Rect();        // 枠

    /// <summary>
    /// Pushed state of the previous Disp, used to detect the first frame of a press.
    /// </summary>
    private bool flgPushed;                     // タップされていればtrue
    private bool flgSetColorBack = false;       // 色味を戻すフラグ

    public CustomButton(Rect frame)
    {
        // The rect property can replace this frame later.
        rectFrame = frame;
    }

    public void LoadRes(string NormalRes, string HighlightRes, string SelectRes, string DisableRes)
    {
        // Resources.Load gives null for a missing path, and the cast gives null for a non-texture
        // asset.
        texNormal = Resources.Load(NormalRes) as Texture;
        texHighlight = Resources.Load(HighlightRes) as Texture;
        texSelect = Resources.Load(SelectRes) as Texture;
        texDisable = Resources.Load(DisableRes) as Texture;
    }

    public void SetRes(Texture NormalRes, Texture HighlightRes, Texture SelectRes, Texture DisableRes)
    {
        texNormal = NormalRes;
        texHighlight = HighlightRes;
        texSelect = SelectRes;
        texDisable = DisableRes;
    }

    public int index
    {
        get { return valIndex; }
        set { valIndex = value; }
    }

    public bool selected
    {
        get { return flgSelected; }
        set { flgSelected = value; }
    }

    public bool disabled
    {
        get { return flgDisabled; }
        set { flgDisabled = value; }
    }

    public Vector2 posOfs
    {
        get { return vecPosOfs; }
        set { vecPosOfs= value; }
    }

    public float rotAngle
    {
        get { return valRotAngle; }
        set { valRotAngle= value; }
    }

    public Rect rect
    {
        get { return rectFrame; }
        set { rectFrame = value; }
    }

    public void Disp()
    {
        // Default texture; replaced below by the highlight or disabled texture.
        Texture tex = flgSelected ? texSelect : texNormal;

        // Disabled buttons never call UpdatePush, so no callbacks fire and push flags keep what
        // the last enabled frame left.
        if (flgDisabled == false)
        {
            // Push状態更新
            UpdatePush(rect, index);

            // タップしている間、疑似ハイライトする
            if (IsPush() && !selectLocked)
            {
                tex = texHighlight;
                // Fires only on the change from not pushed to pushed, so sliding out and back in
                // while held fires it again.
                if (!flgPushed) {
                    if (delegateFirstPushedFunc != null) {
                        // Spriteの色味を調整
                        delegateFirstPushedFunc.Invoke(index);
                    }
                }
                flgPushed = true;
            }
            else
            {
                flgPushed = false;
            }
        }
        else
        {
            flgPushed = false;

            tex = texDisable;
        }

        // Spriteオブジェクト作成
        if (sprBody == null)
        {
            // Both sprites are created on the first Disp and reused afterwards.
            sprBody = new Sprite();

            sprBody.scaleMode = ScaleMode.StretchToFill;
        }

        // Spriteオブジェクトのハイライト
        if (sprBodyHighlight == null)
        {
            sprBodyHighlight = new Sprite();

            sprBodyHighlight.scaleMode = ScaleMode.StretchToFill;
            // Starts transparent so blinking rises from 0.
            sprBodyHighlight.alphaColor = 0;
        }

        if (sprBody != null)
        {
            // テキストの透明度を調整
            if (sprBody.textStyle != null)
            {
                if (flgPushed)
                {
                    if (!flgSetColorBack)
                    {
                        flgSetColorBack = true;
                    }
                }
                else
                {
                    if (flgSetColorBack)
                    {
                        flgSetColorBack = false;
                    }

                    // 選択状態の透明度
                    Color col = sprBody.textStyle.normal.textColor;
                    // Disabled text is drawn at half alpha; while pushed the alpha is left as it
                    // was.
                    sprBody.textStyle.normal.textColor = new Color(col.r, col.g, col.b, flgDisabled ? 0.5f : 1f);
                }
            }

            // ボタン位置のオフセット量
            Rect modRect = rectFrame;
            // Shifts only the drawn rect: UpdatePush above used rect without posOfs, and the
            // highlight sprite also uses the unshifted rect.
            modRect.x += vecPosOfs.x;
            modRect.y += vecPosOfs.y;

            // Spriteオブジェクト更新
            sprBody.alphaColor = alphaColor;
            sprBody.rect = modRect;
            sprBody.rectCoords = rectCoords;
            sprBody.SetRes(tex);
            sprBody.rotAngle = valRotAngle;
            sprBody.depth = depth;
            sprBody.text = text;
            sprBody.textStyle = textStyle;
            sprBody.scaleWidth = scaleWidth;
            sprBody.scaleHeight = scaleHeight;
            sprBody.scaleWidthForText = scaleWidthForText;
            sprBody.scaleHeightForText = scaleHeightForText;
            sprBody.offsetPosX = offsetPosX;
            sprBody.offsetPosY = offsetPosY;
            sprBody.textOffsetPosition = textOffsetPosition;

            sprBody.animeFineness = animeFineness;
            sprBody.animeFinenessForScale = animeFinenessForScale;
            sprBody.animeFinenessForAlpha = animeFinenessForAlpha;

            sprBody.Disp();
        }

        // 指定時のみハイライト
        if (sprBodyHighlight != null && alphaBlink != 0.0f)
        {
            // Alpha steps by alphaBlink each Disp, clamps at 0 or 1 and reverses; with 0.25 it
            // goes 0, 0.25, 0.5, 0.75, 1, then back down. The public field itself flips sign, and
            // speed depends on frame rate.
            sprBodyHighlight.alphaColor += alphaBlink;
            if (alphaBlink > 0 && sprBodyHighlight.alphaColor >= 1)
            {
                sprBodyHighlight.alphaColor = 1;
                alphaBlink = -alphaBlink;
            }
            else if (alphaBlink < 0 && sprBodyHighlight.alphaColor <= 0)
            {
                sprBodyHighlight.alphaColor = 0;
                alphaBlink = -alphaBlink;
            }

            // Drawn after the body with the same depth, using the select texture.
            sprBodyHighlight.rect = rect;
            sprBodyHighlight.rectCoords = rectCoords;
            sprBodyHighlight.SetRes(texSelect);
            sprBodyHighlight.rotAngle = valRotAngle;
            sprBodyHighlight.depth = depth;
            sprBodyHighlight.scaleWidth = scaleWidth;
            sprBodyHighlight.scaleHeight = scaleHeight;
            sprBodyHighlight.scaleWidthForText = scaleWidthForText;
            sprBodyHighlight.scaleHeightForText = scaleHeightForText;
            sprBodyHighlight.offsetPosX = offsetPosX;
            sprBodyHighlight.offsetPosY= offsetPosY;

            sprBodyHighlight.animeFineness = animeFineness;
            sprBodyHighlight.animeFinenessForScale = animeFinenessForScale;
            sprBodyHighlight.animeFinenessForAlpha = animeFinenessForAlpha;

            sprBodyHighlight.Disp();
        }
    }

    public void ResetAnimeForPos()
    {
        // sprBody exists only after the first Disp, so these must be called after it.
        sprBody.ResetAnimeForPos();
    }

    public void ResetAnimeForScale()
    {
        sprBody.ResetAnimeForScale();
    }

    public void ResetAnimeForAlpha()
    {
        sprBody.ResetAnimeForAlpha();
    }
}

/// <summary>
/// Two optional buttons in the bottom-left and bottom-right corners.
/// </summary>
public class FooterButtons : CommonBase
{
    public CustomButton btnLeft;    // 左ボタン
    public CustomButton btnRight;   // 右ボタン

    public bool disableSelectLocked;    // selectLockedを無効にする場合:true


    private float valBtnWidth;      // 幅
    private float valBtnHeight;     // 高さ

    // 左ボタン登録
    // strNextSceneは遷移先シーンのファイル名（拡張子を除く）
    public void SetLeftButton(Texture texBtnNormal, Texture texBtnHighlight, Texture texBtnSelect, Texture texBtnDisable, string strNextScene = "")
    {
        // Size is recomputed from the current screen each time a button is set.
        AdjustScreenRatio();

        // Bottom edge in GUI coordinates; with ratios of 1 on a 1080x1920 screen, the left rect is
        // (0,1840,182,80) and the right is (898,1840,182,80).
        btnLeft = new CustomButton(new Rect(0, Screen.height - valBtnHeight, valBtnWidth, valBtnHeight));

        btnLeft.texNormal = texBtnNormal;
        btnLeft.texHighlight = texBtnHighlight;
        btnLeft.texSelect = texBtnSelect;
        btnLeft.texDisable = texBtnDisable;

        btnLeft.nextScene = strNextScene;
    }

    // 右ボタン登録
    // strNextSceneは遷移先シーンのファイル名（拡張子を除く）
    public void SetRightButton(Texture texBtnNormal, Texture texBtnHighlight, Texture texBtnSelect, Texture texBtnDisable, string strNextScene = "")
    {
        AdjustScreenRatio();

        btnRight = new CustomButton(new Rect(Screen.width - valBtnWidth, Screen.height - valBtnHeight,
                                            valBtnWidth, valBtnHeight));

        btnRight.texNormal = texBtnNormal;
        btnRight.texHighlight = texBtnHighlight;
        btnRight.texSelect = texBtnSelect;
        btnRight.texDisable = texBtnDisable;

        btnRight.nextScene = strNextScene;
    }

    // スクリーン比率計算
    public void AdjustScreenRatio()
    {
        float wRatio = Global.GetWidthOfScreenRatio(true);
        float hRatio = Global.GetHeightOfScreenRatio(true);

        // 182x80 base size scaled by the ratios from Global.
        valBtnWidth = 182 * wRatio;
        valBtnHeight = 80 * hRatio;
    }

    //---------------------------------------------
    // 描画
    //---------------------------------------------
    public void Disp()
    {
        // 左ボタン
        if (btnLeft != null)
        {
            // The footer's lock overwrites each button's own every frame unless
            // disableSelectLocked is set.
            if (!disableSelectLocked) {
                btnLeft.selectLocked = selectLocked;
            }

            btnLeft.Disp();
        }

        // 右ボタン
        if (btnRight != null)
        {
            if (!disableSelectLocked) {
                btnRight.selectLocked = selectLocked;
            }

            btnRight.Disp();
        }
    }

    // ボタンが押されたか？
    public override bool IsPush()
    {
        // True if either button was pushed in its last Disp.
        bool flgRet = false;

        if (btnLeft != null)
        {
            if (btnLeft.IsPush())
            {
                flgRet = true;
            }
        }

        if (btnRight != null)
        {
            if (btnRight.IsPush())
            {
                flgRet = true;
            }
        }

        return flgRet;
    }
}

// リストボタン生成用ツール
public static class ListButtonTools {
    /// <summary>
    /// Creates the list when null and returns it, so calls chain as list = AddListButtonInfo(list,
    /// ...); buttons are built later by ListButtons.SetButtonList.
    /// </summary>
    public static System.Collections.ArrayList AddListButtonInfo(System.Collections.ArrayList list,
                                                                Rect frame,
                                                                Texture texBtnNormal,
                                                                Texture texBtnHighlight,
                                                                Texture texBtnSelect,
                                                                Texture texBtnDisable,
                                                                float alphaBlink = 0.0f,
                                                                string strNextScene = "")
    {
        if (list == null) {
            list = new System.Collections.ArrayList();
        }

        ListButtonInfo info = new ListButtonInfo();

        info.rectFrame = frame;
        info.texNormal = texBtnNormal;
        info.texHighlight = texBtnHighlight;
        info.texSelect = texBtnSelect;
        info.texDisable = texBtnDisable;
        info.strNextScene = strNextScene;
        info.alphaBlink = alphaBlink;

        list.Add(info);

        return list;
    }
}

public class ListButtonInfo
{
    public Rect rectFrame = new Rect(0, 0, 0, 0);   // 枠

    public Texture texNormal;                   // 通常時のテクスチャ
    public Texture texHighlight;                // 押下時のテクスチャ
    public Texture texSelect;                   // 選択時のテクスチャ
    public Texture texDisable;                  // Disable時のテクスチャ
    public string strNextScene;                 // 遷移先シーン

    /// <summary>
    /// Null until SetButtonList builds it.
    /// </summary>
    public CustomButton body;

    public float alphaBlink;                    // ブリンク時のアルファ値の増減値
}

public class ListButtons : CommonBase
{
    /// <summary>
    /// Items are cast to ListButtonInfo in foreach, so any other element type throws
    /// InvalidCastException.
    /// </summary>
    System.Collections.ArrayList ItemList = null;

    public void SetButtonList(System.Collections.ArrayList list)
    {
        // Keeps the caller's list; entries added later are skipped by Disp until SetButtonList
        // runs again.
        ItemList = list;

        // Counts only newly built bodies: if the first two entries already have bodies and a third
        // is new, the third gets index 0.
        int cnt = 0;
        foreach(ListButtonInfo info in ItemList)
        {
            if (info.body == null) {
                info.body = new CustomButton(info.rectFrame);

                info.body.texNormal = info.texNormal;
                info.body.texHighlight = info.texHighlight;
                info.body.texSelect = info.texSelect;
                info.body.texDisable = info.texDisable;
                info.body.nextScene = info.strNextScene;
                info.body.alphaBlink = info.alphaBlink;
                info.body.index = cnt++;
            }
        }
    }

    public void Disp()
    {
        if (ItemList == null) {
            return;
        }

        foreach(ListButtonInfo info in ItemList)
        {
            if (info.body != null) {
                // List-wide lock, callbacks and alpha replace each button's own every frame;
                // callbacks receive the button's index.
                info.body.selectLocked = selectLocked;
                info.body.pushedCallBackFunc = pushedCallBackFunc;
                info.body.delegateFirstPushedFunc = delegateFirstPushedFunc;
                info.body.alphaColor = alphaColor;
                info.body.Disp();
            }
        }
    }
}
