/*
 * An arrow button that moves a horizontal UIScrollView of posts by one page and keeps the other
 * orientation's view on the same page. The page number is the shared AboutStateKeeper.counter,
 * kept between 1 and 4. OnClick changes it and starts moveGradually. That coroutine scrolls myView
 * in fixed steps, one per frame, and then places otherOrientationView directly at the matching
 * offset.
 */
using UnityEngine;
using System.Collections;

public class navigatePostsScript : MonoBehaviour {
	public bool landscape;
	public bool left;
	public bool ipad;
	public UIScrollView myView;
	public UIScrollView otherOrientationView;
	public AboutStateKeeper stateKeeper;
	
	/// <summary>
	/// Distance scrolled so far in the current move; set back to 0 when each move ends.
	/// </summary>
	private int position;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick(){
		

		if(!left){
			//scrollLeft

			
			if(stateKeeper.counter<4){
				// The counter changes before the coroutine starts, so its final offset uses the
				// new page.
				stateKeeper.counter+=1;
				this.StartCoroutine( moveGradually() );

			}


		}else{
			//scrollRight

			if(stateKeeper.counter> 1){
				stateKeeper.counter-=1;
				this.StartCoroutine( moveGradually() );
			}	
			
		}
		
		
		
		
		

	}
	
	private System.Collections.IEnumerator moveGradually() {
	
		if(!ipad)
		{
			
			if(!left){
				
				
				if(!landscape){
					// Ten steps of 100 take position to -1000, because the loop stops once it
					// passes -901. A phone portrait page is therefore 1000 units, while the
					// landscape loop below makes ten steps of 200, or 2000.
					while(position >-901){
						position-=100;
						myView.MoveRelative(new Vector3(-100,0,0));
						
						Debug.Log("position : "+position);
						yield return new WaitForEndOfFrame();
					}
					
					// The other view uses the other orientation's page width. Page 3 gives x =
					// (3-1) * -2000 = -4000.
					float val = (stateKeeper.counter-1)*-2000f;
					
					otherOrientationView.transform.localPosition = new Vector3(val,0,0);
					
				}else{
					
					
					while(position >-1801){
						position-=200;
						myView.MoveRelative(new Vector3(-200,0,0));
						
						Debug.Log("position : "+position);
						yield return new WaitForEndOfFrame();
					}
					
					float val = (stateKeeper.counter-1)*-1000f;
					otherOrientationView.transform.localPosition = new Vector3(val,0,0);
					
				}
				position = 0;
			}else{
				if(!landscape){
					while(position <901){
						position+=100;
						myView.MoveRelative(new Vector3(100,0,0));
						Debug.Log("position : "+position);
						yield return new WaitForEndOfFrame();
						
					}
					float val = (stateKeeper.counter-1)*-2000f;					
					otherOrientationView.transform.localPosition = new Vector3(val,0,0);
					
				}else{
					while(position <1801){
						position+=200;
						myView.MoveRelative(new Vector3(200,0,0));
						Debug.Log("position : "+position);
						yield return new WaitForEndOfFrame();
						
					}
					float val = (stateKeeper.counter-1)*-1000f;
					otherOrientationView.transform.localPosition= new Vector3(val,0,0);
					
				}
				position = 0;
			}
			
		}else{
			// On iPad both views use 2000-unit pages: ten steps of 200 here and -2000 per page for
			// the other view.
			if(!left){
				while(position >-1801){
					position-=200;
					myView.MoveRelative(new Vector3(-200,0,0));
					
					Debug.Log("position : "+position);
					yield return new WaitForEndOfFrame();
				}
				
				float val = (stateKeeper.counter-1)*-2000f;
				
				otherOrientationView.transform.localPosition = new Vector3(val,0,0);
				position = 0;
			}else{
				while(position <1801){
					position+=200;
					myView.MoveRelative(new Vector3(200,0,0));
					Debug.Log("position : "+position);
					yield return new WaitForEndOfFrame();
					
				}
				float val = (stateKeeper.counter-1)*-2000f;					
				otherOrientationView.transform.localPosition = new Vector3(val,0,0);
				position = 0;
			}
			
			
		}
		
		

		yield return null; 
	}
}
