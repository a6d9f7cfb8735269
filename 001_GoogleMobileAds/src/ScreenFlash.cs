/*
 * Keeps a list of full-screen white flashes that fade out, and drops each one once its alpha
 * animation has finished. IsFlash reports whether any flash remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenFlash {

	private	ArrayList		arrayFlash = new ArrayList();
	private	ArrayList		arrayRemove = new ArrayList();

	public ScreenFlash() {
	}
	
	public void Add(float speed = 40f) {
	
		Sprite	spr = new Sprite("Texture/Common/Bg/Dot_White");
		spr.rect = new Rect(0f, 0f, Screen.width, Screen.height);
		spr.scaleMode = ScaleMode.StretchToFill;
		spr.alphaColor = 1f;
		
		spr.animeFinenessForAlpha = speed;
		spr.ResetAnimeForAlpha();

		spr.alphaColor = 0f;
		
		arrayFlash.Add(spr);
	}
	
	public void Disp() {
	
		foreach(Sprite	spr in arrayFlash) {
		
			spr.Disp();
			
			if(!spr.IsAnimeForAlpha()) {
			
				// Finished sprites are collected and removed after the loop, because removing from
				// arrayFlash while a foreach is enumerating it would throw.
				arrayRemove.Add(spr);
			}
		}
		
		foreach(Sprite	spr in arrayRemove) {

			arrayFlash.Remove(spr);
		}
		
		if(arrayRemove.Count > 0) {
		
			arrayRemove.Clear();
		}
	}
	
	public bool IsFlash() {
	
		return(arrayFlash.Count == 0 ? false : true);
	}
}
