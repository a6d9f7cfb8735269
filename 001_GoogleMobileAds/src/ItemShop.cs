/*
 * Pages the shop list, ITEM_MAX_FOR_PAGE items to a page. Page i is placed i screen widths over,
 * and all pages slide by one shared x offset. Disp reads the touch each frame to drag that offset,
 * and on release it picks the next, previous or same page. Setting selectPage clamps the page and
 * snaps the offset to it. A pushed item records its page, so the later buy and result calls reach
 * that page.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pager of the shop's item pages: the rows of ItemShopList, ITEM_MAX_FOR_PAGE to a page, one
/// screen width apart. Pages change by selectPage (arrows, page dots) or by a flick.
/// </summary>
public class ItemShop : CommonBase
{
	public delegate void CallBackFuncEx(int index, GL_ITEM_USE_TYPE useType);

	// 1ページの商品数
	private const int ITEM_MAX_FOR_PAGE = 4;

	private ArrayList arrayPage = new ArrayList();

	private int valCurrentPage;				// 表示中のページ
	private int valSelectPage;				// 商品を選んだページ
	private bool flgTouchLock;
	private Vector3 vecTouchPos = new Vector3(0,0,0);
	private Vector3 vecTouchPosBack = new Vector3(0,0,0);
	private float valOffsetPosX;

	public CallBackFuncEx boughtCallBackFunc;
	public CallBackFunc delegatePageChangeFunc;

	//----------------------------------------------------------------
	// ページの生成（コールバックとanimeFinenessの設定後に呼ぶ）
	//----------------------------------------------------------------
	public void Setup()
	{
		arrayPage = new ArrayList();
		// A page is made while its first index is below the count; for example, 9 items give pages
		// starting at 0, 4 and 8.
		for (int i = 0; i * ITEM_MAX_FOR_PAGE < ItemShopListInfo.Count; i++)
		{
			ItemShopPage page = new ItemShopPage(i * ITEM_MAX_FOR_PAGE, ITEM_MAX_FOR_PAGE, Screen.width * i, animeFineness);
			page.id = i;
			page.pushedCallBackFunc = SelectItem;
			page.boughtCallBackFunc = boughtCallBackFunc;
			page.delegateFirstPushedFunc = delegateFirstPushedFunc;
			arrayPage.Add(page);
		}
		// With no items, the clamp in the setter still ends at page 0 and offset 0.
		selectPage = 0;
		Update();
	}

	//----------------------------------------------------------------
	// 購入状態の反映：広告削除を持っていればそのボタンは使用中
	//----------------------------------------------------------------
	public void Update()
	{
		bool removedAds = SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS) > 0;
		foreach (ItemShopPage page in arrayPage)
		{
			foreach (ItemListInfo info in page.itemList.arrayList)
			{
				if (info.itemType == GL_ITEM_TYPE.REMOVE_ADS)
				{
					// Disabled whenever at least one ad-removal item is owned; the buttons of
					// other items are left as they are.
					info.btnBuy.disabled = removedAds;
				}
			}
		}
	}

	//----------------------------------------------------------------
	// 表示
	//----------------------------------------------------------------
	public void Disp()
	{
		ProcFrick();

		foreach (ItemShopPage page in arrayPage)
		{
			page.offsetPosX = offsetPosX;
			page.selectLocked = selectLocked;
			page.Disp();
		}
	}

	//----------------------------------------------------------------
	// フリック：横に払うとページ送り
	//----------------------------------------------------------------
	private void ProcFrick()
	{
		// While selection is locked, any drag in progress is cancelled and the pages snap back to
		// the current page.
		if (selectLocked)
		{
			flgTouchLock = true;
			offsetPosX = currentOffsetPosX;
			return;
		}

		// 押し始めが商品の枠の高さの中なら払いを受け付ける
		if (Input.GetMouseButtonDown(0))
		{
			vecTouchPos = Input.mousePosition;
			float posY = GetTouchPosition().y;
			// A drag starts only if the press's y lies inside the first page's item frame; other
			// presses stay locked until the next press.
			flgTouchLock = !(posY >= rect.y && posY <= rect.y + rect.height);
			valOffsetPosX = offsetPosX;
		}

		if (!flgTouchLock)
		{
			Vector3 delta = vecTouchPos - Input.mousePosition;
			if (Input.GetMouseButton(0))
			{
				// Dragging right makes delta.x negative, which raises the offset and reveals the
				// earlier page.
				offsetPosX = valOffsetPosX - delta.x;
			}

			if (Input.GetMouseButtonUp(0))
			{
				flgTouchLock = true;
				Vector3 deltaBack = vecTouchPosBack - Input.mousePosition;

				// 画面の1/3以上か、最後のフレームで1/30以上動いたらページ送り、でなければ元の位置へ
				int pageBack = valCurrentPage;
				// On release the page turns if the whole drag went over a third of the screen, or
				// the last frame moved over a thirtieth. On a 640-wide screen that is over 213
				// pixels, or over 21 pixels in one frame, since the integer division truncates.
				if ((Mathf.Abs(delta.x) > Screen.width / 3 || Mathf.Abs(deltaBack.x) > Screen.width / 30) && delta.x != 0)
				{
					// A leftward drag gives a positive delta.x and goes to the next page. The
					// setter clamps at either end, so a flick past the last page snaps back.
					selectPage = valCurrentPage + ((delta.x > 0) ? 1 : -1);
				}
				else
				{
					selectPage = valCurrentPage;
				}

				if (valCurrentPage != pageBack && delegatePageChangeFunc != null)
				{
					// Called only when the page really changed, with +1 or -1.
					delegatePageChangeFunc(valCurrentPage - pageBack);
				}
			}
		}

		// Stored every frame, even while locked, so the last-frame movement at release is measured
		// from the previous frame.
		vecTouchPosBack = Input.mousePosition;
	}

	//----------------------------------------------------------------
	// 商品が押された（ページを覚えて通知）
	//----------------------------------------------------------------
	private void SelectItem(int index)
	{
		// Integer division gives the page; for example, item 6 is on page 1.
		valSelectPage = index / ITEM_MAX_FOR_PAGE;

		if (pushedCallBackFunc != null)
		{
			pushedCallBackFunc(index);
		}
	}

	//----------------------------------------------------------------
	// 選んだ商品の購入と購入結果（選んだページへ）
	//----------------------------------------------------------------
	public void BuyCurrentItem(string payload)
	{
		(arrayPage[valSelectPage] as ItemShopPage).BuyCurrentItem(payload);
	}

	/// <summary>
	/// Like BuyCurrentItem, this uses the page of the last pushed item, which is 0 before any push.
	/// </summary>
	public void EndBoughtItem(GL_BOUGHT_TYPE boughtType)
	{
		(arrayPage[valSelectPage] as ItemShopPage).EndBoughtItem(boughtType);
	}

	//----------------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------------
	// ページ数
	public int Count
	{
		get { return arrayPage.Count; }
	}

	// 表示中のページ（0～Count-1に収めて、そのページの位置へ）
	public int selectPage
	{
		get { return valCurrentPage; }
		set
		{
			valCurrentPage = value;
			// Clamps to the last page first, then to 0, so an empty list still ends at 0.
			if (valCurrentPage >= arrayPage.Count)
			{
				valCurrentPage = arrayPage.Count - 1;
			}
			if (valCurrentPage < 0)
			{
				valCurrentPage = 0;
			}
			offsetPosX = currentOffsetPosX;
		}
	}

	private float currentOffsetPosX
	{
		// Page n sits n screen widths over, so showing it shifts everything left; page 2 on a 640
		// screen gives -1280.
		get { return -valCurrentPage * Screen.width; }
	}

	// 商品の枠（先頭ページ）
	public Rect rect
	{
		// Requires at least one page; the frame of page 0 stands for every page.
		get { return (arrayPage[0] as ItemShopPage).rect; }
	}

	// フリック中か
	public bool IsFrick
	{
		// True only while the offset is away from the page position, that is during a drag; the
		// setter and the locked branch put it back.
		get { return offsetPosX != currentOffsetPosX; }
	}
}
