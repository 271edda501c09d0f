/*
 * Pulses a UISprite's alpha between tweenAlphaFrom and tweenAlphaTo a set number of times, then
 * restores originalAlpha. begin starts a coroutine that moves the alpha by byhowMuchAlpha once per
 * frame. Alpha settings above 1 are read as 0–255 values and divided by 255 before use.
 */
using UnityEngine;
using System.Collections;


public class TweenSpriteColor : MonoBehaviour {

	
	[SerializeField] private UISprite sprite;
	[SerializeField] private float originalAlpha;
	[SerializeField] private float tweenAlphaFrom;
	[SerializeField] private float tweenAlphaTo;
	[SerializeField] private float byhowMuchAlpha;
	private bool		isAscending;
	private bool		tweening;
	[SerializeField] private float exchangeTime;
	[SerializeField] private int playTimes;
	private int additionalTimes;
	private float		exchangeTimer;
	private float		playTimer;
	
	
	// Use this for initialization
	void Start () {
		resetSpriteAlpha ();
	
	}
	
	
	public void resetSpriteAlpha(){
		// For example, 128 becomes about 0.502; values of 1 or below are kept as 0–1 alpha.
		if(originalAlpha > 1){
			originalAlpha =	originalAlpha / 255f;
		}
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, originalAlpha);
		playTimer = 0f;
		additionalTimes = 0;
		isAscending = true;
		tweening = false;
	}
	
	public void begin(){
		
		this.StartCoroutine( beginInitialCoroutine() );
	}
	
	
	private IEnumerator beginInitialCoroutine() {
		// A second begin while pulsing does not restart the pulse; after a short wait it adds two
		// plays to the running loop's limit.
		if(tweening){
			yield return new WaitForSeconds(0.01f);
				tweening = false;
				additionalTimes = additionalTimes + 2;
		}else{
			this.StartCoroutine( beginCoroutine() );
		}
	}
		
	
	private IEnumerator beginCoroutine() {
		print("beginCoroutine()");
		print("playTime No. ["+ playTimer+"]");
		if(byhowMuchAlpha > 1){
			byhowMuchAlpha =	byhowMuchAlpha / 255f;
		}
		
		if(tweenAlphaTo > 1){
			tweenAlphaTo =	tweenAlphaTo / 255f;
		}
		if(tweenAlphaFrom > 1){
			tweenAlphaFrom =	tweenAlphaFrom / 255f;
		}
		
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, tweenAlphaFrom);
		
		
		while(playTimer < playTimes + additionalTimes){
			tweening = true;
			if(isAscending){
				// Steps up while the next step stays below the target, then snaps to tweenAlphaTo.
				// From 0.2 to 1 by 0.25 the alpha goes 0.45, 0.7, 0.95, then 1.
				while(sprite.color.a + byhowMuchAlpha < tweenAlphaTo){
					sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a + byhowMuchAlpha);
					
					yield return null;
				}
				
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, tweenAlphaTo);
				isAscending = false;
			}else{
			
				// The descent has no final snap, so the alpha may finish up to one step below
				// tweenAlphaFrom.
				while(sprite.color.a > tweenAlphaFrom){
					sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - byhowMuchAlpha);
					
					yield return null;
				}
				isAscending = true;
			}
			// A play is counted when a rise completes, so playTimes counts peaks.
			if(!isAscending){
				playTimer++;
				print("finished playTime No. ["+ playTimer+"]");
			}
		}
		
		resetSpriteAlpha();
		print("finished beginCoroutine()");
	}
	
}
