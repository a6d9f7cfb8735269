/*
 * Keeps ScrollViewItem entries inside one GUI-space rectangle. Update turns the mouse button into
 * either a vertical scroll or a tap on a Button item. Disp draws each item shifted by the scroll
 * offset and cropped to the rectangle. The item held down in Update is the one Disp draws with its
 * _on sprite.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 縦スクロールの一覧：ドラッグでスクロールし、表示枠で切り抜いて描き、Buttonの項目のタップを知らせる
/// </summary>
public class VerticalScrollView
{
	public delegate void TapCallBackFunc(ScrollViewItem item);

	public TapCallBackFunc onTapCallBackFunc;	// 項目をタップして離した時
	public bool _scrollLock;					// スクロールとタップを止める
	public bool _isInTouch;						// 枠内で押している

	private Rect _rect;							// 表示枠（GUI座標）
	private ArrayList _items = new ArrayList();
	private float _scrollY;
	private float _contentsHeight;
	private float _touchStartY;
	private float _scrollStartY;
	private bool _isDrag;
	private ScrollViewItem _touchItem;			// 押している項目

	public VerticalScrollView(Rect rect)
	{
		_rect = rect;
		// Contents start as tall as the view, so there is nothing to scroll until
		// SetContentsHeight raises the height.
		_contentsHeight = rect.height;
	}

	public void AddItem(ScrollViewItem item)
	{
		_items.Add(item);
	}

	public float GetScrollY()
	{
		return _scrollY;
	}

	// 0～（中身の高さ－枠の高さ）に収める
	public void SetScrollY(float y)
	{
		// Contents shorter than the view make max negative, and the check below lifts the offset
		// back to 0: contents 300 in a view of 400 gives max -100, then 0.
		float max = _contentsHeight - _rect.height;
		_scrollY = (y > max) ? max : y;
		if (_scrollY < 0.0f) {
			_scrollY = 0.0f;
		}
	}

	public void SetContentsHeight(float h)
	{
		_contentsHeight = h;
		// Re-clamps the current offset so that shrinking contents cannot leave it past the new
		// end.
		SetScrollY(_scrollY);
	}

	// 縦だけなので幅は使わない
	public void SetContentsSize(float w, float h)
	{
		SetContentsHeight(h);
	}

	//-------------------------------------------------------------------------
	// タッチ（MonoBehaviourのUpdateから）
	//-------------------------------------------------------------------------
	public void Update()
	{
		if (_scrollLock) {
			_isInTouch = false;
			_touchItem = null;
			return;
		}
		float x = Input.mousePosition.x;
		// Input.mousePosition counts y up from the bottom, so it is flipped into the top-down GUI
		// space that _rect and the item rects use.
		float y = Screen.height - Input.mousePosition.y;

		if (Input.GetMouseButtonDown(0) && IsInView(x, y)) {
			_isInTouch = true;
			_isDrag = false;
			_touchStartY = y;
			_scrollStartY = _scrollY;
			_touchItem = GetButtonItem(x, y);
		}
		if (!_isInTouch) {
			return;
		}

		// 10ドット以上動いたらドラッグ（タップは取り消し）
		if (Mathf.Abs(y - _touchStartY) > 10.0f) {
			_isDrag = true;
			_touchItem = null;
		}
		if (_isDrag) {
			// The scroll offset follows the finger: dragging 30 down from a start offset of 50
			// gives SetScrollY(20).
			SetScrollY(_scrollStartY - (y - _touchStartY));
		}

		if (Input.GetMouseButtonUp(0)) {
			// The tap fires only if the release is over the same Button item as the press. A drag
			// has already cleared _touchItem, and a release outside the view gives null, so
			// neither fires.
			if (_touchItem != null && _touchItem == GetButtonItem(x, y) && onTapCallBackFunc != null) {
				onTapCallBackFunc(_touchItem);
			}
			_isInTouch = false;
			_touchItem = null;
		}
	}

	private bool IsInView(float x, float y)
	{
		return x >= _rect.x && x <= _rect.x + _rect.width && y >= _rect.y && y <= _rect.y + _rect.height;
	}

	// 位置にあるButtonの項目（後に足したものが手前）
	private ScrollViewItem GetButtonItem(float x, float y)
	{
		if (!IsInView(x, y)) {
			return null;
		}
		float cx = x - _rect.x;
		float cy = y - _rect.y + _scrollY;
		for (int i = _items.Count - 1; i >= 0; i--) {
			ScrollViewItem item = (ScrollViewItem)_items[i];
			Rect r = item._rect;
			if (item._type == ScrollViewItem.ItemType.Button && cx >= r.x && cx <= r.x + r.width && cy >= r.y && cy <= r.y + r.height) {
				return item;
			}
		}
		return null;
	}

	//-------------------------------------------------------------------------
	// 表示（枠からはみ出す部分はテクスチャ座標ごと切る）
	//-------------------------------------------------------------------------
	public void Disp()
	{
		foreach (ScrollViewItem item in _items) {
			Sprite spr = (item == _touchItem) ? item._on : item._normal;
			Rect r = item._rect;
			// StaticBackGround items ignore the scroll offset and stay fixed in the view.
			float y = _rect.y + r.y - (item._type == ScrollViewItem.ItemType.StaticBackGround ? 0.0f : _scrollY);
			float top = (y > _rect.y) ? y : _rect.y;
			float bottom = (y + r.height < _rect.y + _rect.height) ? y + r.height : _rect.y + _rect.height;
			// An item lying wholly above or below the view gets bottom <= top and is skipped.
			if (bottom <= top) {
				continue;
			}
			spr.rect = new Rect(_rect.x + r.x, top, r.width, bottom - top);
			// Keeps the visible share of the item. An item 100 high drawn at y 50 in a view from 0
			// to 120 is cut to 50..120 and gets coords y 0.3, height 0.7, where 0.3 is the cut-off
			// part measured from its bottom.
			spr.rectCoords = new Rect(0.0f, (y + r.height - bottom) / r.height, 1.0f, (bottom - top) / r.height);
			spr.Disp();
		}
	}
}
