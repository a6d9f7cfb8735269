/*
 * Every frame, when IsPush(0) holds and a scene name is set, calls NextScreen with it, a normal
 * fade and Global.fadeDuration.
 */
using UnityEngine;

public class SelectButton : CommonObject
{
    public string nextSceneName = string.Empty;     // ボタンを押した時に
                                                    // シーンを遷移させる

	void Start () {
    }

    void Update () {
        if (IsPush(0) && nextSceneName.Length > 0) {
            NextScreen(nextSceneName, GL_FADE_TYPE.NORMAL, Global.fadeDuration, false);
        }
    }
}
