/*
 * Shows five captions one after another after a target event, driving each through resetColor and
 * resetAlphaColor messages. foundTarget makes every caption transparent and stops its fade. When
 * valor is true it also schedules the first caption 13 seconds ahead, and Update then steps
 * through stages 1 to 5 and stops after the fifth.
 */
using UnityEngine;

[System.Serializable]
public class textosControl : MonoBehaviour {

	public	GameObject[] textos;
	private int anima_textos = 0;
	private float time_;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void foundTarget(bool valor){
		for(int i = 0 ; i < textos.Length; i++){
			textos[i].SendMessage("resetColor" , false);
			
		}
		
		if(valor){
			time_ = Time.time + 5 + 8;
			anima_textos = 1;
		
		}else
			anima_textos = 0;
	}
	
	public virtual void hideInfo(){
		// Every caption is hidden at once.
		for(int i = 0 ; i < textos.Length; i++){
			textos[i].SendMessage("zeroAlpha");
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		// The stages use textos indexes 0 to 4, so the array needs at least five entries.
		switch (anima_textos){
			case 1:
				if(time_ < Time.time){
					textos[0].SendMessage("resetColor" , true);
					time_ = Time.time + 8;
					anima_textos ++ ;
				}
				break;			
			case 2:
				if(time_ < Time.time  ){
					textos[0].SendMessage("resetAlphaColor" );
					// Each stage starts the previous caption fading out once time_ passes and
					// shows the next one two seconds later. Caption 0 is held for 8 seconds before
					// fading, later captions for 5.
					if(time_ + 2 < Time.time){
						textos[1].SendMessage("resetColor" , true);
						time_ = Time.time + 5;
						anima_textos ++ ;
					}
				}
				break;
			case 3:
				if(time_ < Time.time ){
					textos[1].SendMessage("resetAlphaColor" );
					if(time_ + 2 < Time.time){
						textos[2].SendMessage("resetColor" , true);
						time_ = Time.time + 5;
						anima_textos ++ ;
					}
				}
				break;	
			case 4:
				if(time_ < Time.time ){
					textos[2].SendMessage("resetAlphaColor" );
					if(time_ + 2 < Time.time){
						textos[3].SendMessage("resetColor" , true);
						time_ = Time.time + 5;
						anima_textos ++ ;
					}
				}
				break;		
			case 5:
				if(time_ < Time.time ){
					textos[3].SendMessage("resetAlphaColor" );
					if(time_ + 2 < Time.time){
						textos[4].SendMessage("resetColor" , true);
						time_ = Time.time + 5;
						anima_textos ++ ;
					}
				}
				break;
		}
	}
}
