/*
 * Gathers sprite snapshots in depth order and draws them on Render. Clear must run before the
 * frame's Disp calls so that the list holds only that pass.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 今フレームに積まれたSpriteをdepthの小さい順（奥から）に描く。同じdepthは積んだ順
/// </summary>
public static class SpriteRender
{
	private static ArrayList arraySprite = new ArrayList();

	// 表示リストをクリア
	public static void Clear()
	{
		arraySprite.Clear();
	}

	// depth順の位置に積む
	public static void Add(Sprite spr)
	{
		int index = arraySprite.Count;
		// Stepping back only past greater depths keeps equal depths in insertion order: adding 50
		// to depths 0,100,100 inserts it at index 1.
		while (index > 0 && ((Sprite)arraySprite[index - 1]).depth > spr.depth) {
			index--;
		}
		arraySprite.Insert(index, spr);
	}

	// 描画（タイマー、シーン切替後の入力ロックのカウント、フレーム単位の演出の速さ（30fps で 1）もここで進める）
	public static void Render()
	{
		// At 60 fps a deltaTime near 0.0167 gives about 0.5.
		Global.frameRateOffset = Time.deltaTime * 30.0f;
		TimerManager.Update();
		if (Global.fadeInLock && --Global.fadeInLockCnt <= 0) {
			Global.fadeInLock = false;
		}
		foreach (Sprite spr in arraySprite) {
			spr.Draw();
		}
	}
}
