/*
 * Lays out a horizontal row of page-selector buttons and keeps one of them selected. The
 * constructor spaces max buttons evenly across the area and selects the first. Each button
 * forwards its first press to the handler given at construction, while its regular pushed callback
 * does nothing. Disp passes the lock state to the buttons and draws them.
 */
using UnityEngine;
using System.Collections;

// ページ選択ボタンを横に並べるクラス
public class TenTenTen : CommonBase
{
    // リスト
    ArrayList arrayList;

    // 選択index
    int valCurrentIndex;

    // ボタン押下イベント
    CommonBase.CallBackFunc delegatePushedCallBackFunc;

    // タッチオフセット
    float valTouchOfs;

    // 画面比率
    public float ratioWidth;
    public float ratioHeight;


    // エリア
    public Rect rect = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );


    // コンストラクタ
    public TenTenTen( Rect _rect, int max, CommonBase.CallBackFunc delegatePushedFunc = null, float touchOfs = 20.0F )
    {
        ratioWidth = Global.GetWidthOfScreenRatio( true );
        ratioHeight = Global.GetHeightOfScreenRatio( true );

        delegatePushedCallBackFunc = delegatePushedFunc;

        // 矩形
        rect = _rect;

        // タッチオフセット
        valTouchOfs = touchOfs;

        //
        // ボタン作成
        //
        Rect _rectForButton = new Rect( 0.0f, 0.0f, 0.0f, 0.0f );

        float btnW = ResList_Common.Path_Pager_SelBtn_Select_w * this.ratioWidth;
        float btnH = ResList_Common.Path_Pager_SelBtn_Select_h * this.ratioHeight;

        // Dividing by max + 1 puts the button centres at the inner division points. Example: width
        // 400 with 3 buttons gives a step of 100 and centres at x + 100, 200 and 300. Each button
        // is shifted left by half its width and centred vertically in the area.
        float space = (this.rect.width / (max+1));

        // 位置
        float basePosY = this.rect.y + (this.rect.height / 2.0f);

        // 横位置
        for (int _y = 1; _y <= max; _y++)
        {
            _rectForButton.x = this.rect.x + (space * _y) - btnW / 2.0F;
            _rectForButton.y = basePosY - btnH/2.0f;
            _rectForButton.width = btnW;
            _rectForButton.height = btnH;

            // One Rect is reused for every button; this works because Rect is a value type, so
            // each Add receives a copy.
            Add( _rectForButton );
        }

        // 選択を先頭
        selectIndex = 0;
    }

    // ボタン領域
    public void Add( Rect _rect )
    {
		if (arrayList == null)
		{
			arrayList = new ArrayList();
		}
        // ボタン作成
        string strNormal = ResList_Common.Path_Pager_SelBtn_Normal;
        string strSelect = ResList_Common.Path_Pager_SelBtn_Select;

        CustomButton button = new CustomButton( _rect );

        button.index = arrayList.Count;

        button.LoadRes( strNormal, strSelect, strSelect, strNormal );
        button.pushedCallBackFunc = new CommonBase.CallBackFunc( dummyPush );
        button.delegateFirstPushedFunc = delegatePushedCallBackFunc;
        // The touch offset is scaled by the height ratio, so the default of 20 stays proportional
        // to the screen.
        button.touchOfsH = valTouchOfs * this.ratioHeight;

        arrayList.Add( button );
    }

    // 何もしない押下処理
    public void dummyPush( int index )
    {
    }

    // 選択
    public void SetSelected( int index )
    {
        // 未選択
        foreach (CustomButton b in arrayList)
        {
            // Clearing every button first leaves exactly one button selected after the call.
            b.selected = false;
        }

        // 一致するindexを選択
        CustomButton btn = arrayList[ index ] as CustomButton;
        btn.selected = true;
    }

    // 現在のindexの取得
    public int selectIndex
    {
        get
        {
            return valCurrentIndex;
        }
        set
        {
            valCurrentIndex = value;
            // Values at or above the last index are clamped to it; for example, 5 with 3 buttons
            // selects index 2. Lower values pass through unchanged.
            if (valCurrentIndex >= arrayList.Count - 1)
            {
                valCurrentIndex = arrayList.Count - 1;
            }

            SetSelected( valCurrentIndex );
        }
    }

    public int Count{ get{ return arrayList.Count; } }

    // 表示
    public void Disp()
    {
        foreach (CustomButton btn in arrayList)
        {
			// 選択不能を伝達
			btn.selectLocked = selectLocked;

            // 表示
            btn.Disp();
        }
    }
}
