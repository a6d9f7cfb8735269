/*
 * Holds one scroll view entry: its normal and pressed sprites, its kind and caller data.
 */
using UnityEngine;

/// <summary>
/// VerticalScrollViewの1項目：通常と押下中のSprite（rectは中身の左上が原点）と種類
/// </summary>
public class ScrollViewItem
{
	public enum ItemType {
		Image,				// 表示のみ
		StaticBackGround,	// スクロールしない背景
		Button,				// タップできる
	}

	public Sprite _normal;
	public Sprite _on;
	public ItemType _type;
	public object _userData;
	public Rect _rect;			// 中身の中の矩形

	public ScrollViewItem(Sprite normal, Sprite on, ItemType type, object userData)
	{
		_normal = normal;
		_on = on;
		_type = type;
		_userData = userData;
		// normal must be non-null because its rect is read here, and the pressed sprite's rect is
		// not used.
		_rect = normal.rect;
	}
}
