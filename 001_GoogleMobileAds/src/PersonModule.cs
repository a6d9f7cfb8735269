/*
 * Moves float values toward a target by a fixed step per call and clamps them on arrival; the
 * Sprite helpers apply this to alpha and to both scale axes.
 */
using UnityEngine;

namespace Module
{
	/// <summary>
	/// 値を一定量ずつ目標値へ動かす。目標値に着いたらtrue
	/// </summary>
	public static class PersonModule
	{
		// add：trueなら増やして、falseなら減らして目標値へ
		public static bool FluctuationVal(ref float val, float target, float step, bool add)
		{
			val += add ? step : -step;
			// The direction comes only from add. A step in the wrong direction already passes the
			// test and snaps to the target: val 0.9, target 1, step 0.3 with add false gives 1 and
			// true.
			if (add ? val >= target : val <= target) {
				val = target;
				return true;
			}
			return false;
		}

		// Spriteの透明度
		public static bool SprAlphaFluctuation(Sprite spr, float target, float step, bool add)
		{
			return FluctuationVal(ref spr.alphaColor, target, step, add);
		}

		// Spriteの拡大率（幅と高さ）
		public static bool SprScaleFluctuation(Sprite spr, float target, float step, bool add)
		{
			bool flgW = FluctuationVal(ref spr.scaleWidth, target, step, add);
			// Both axes step even when one has already arrived, and the result is true only when
			// both have.
			bool flgH = FluctuationVal(ref spr.scaleHeight, target, step, add);
			return flgW && flgH;
		}
	}
}
