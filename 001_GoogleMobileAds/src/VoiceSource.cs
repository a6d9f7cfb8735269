using UnityEngine;

// 声を再生するソース（VoiceMan が16個持つ）
public class VoiceSource
{
	public AudioSource	_source;				// 再生するオーディオソース
	public VoiceItem	_voiceItem;				// 最後に再生した声項目
	public float		_lengthForLastPlay;		// 最後に再生したときの長さ
}
