/*
 * Resets a material's base and specular colors to the first pair on each target event. Two seconds
 * later it eases them every frame toward the second pair. Update lerps the public lerped fields
 * and writes them back to the material.
 */
using UnityEngine;

[System.Serializable]
public class moveOffSet : MonoBehaviour {
	
	public	Renderer myMaterial;
	public	Color color1;
	public	Color color1_spc;

	public	Color color2;
	public	Color color2_spc;
	
	public	Color lerpedColor	= Color.white	;
	public	Color lerpedColorSpec	= Color.white	;
	
	private	Vector3 transparencia ;
	private	bool animar = false;
	private	float aroMarAlpha = 0.0f;
	private	float timer;
	// Use this for initialization
	public virtual void Start () {
		foundTarget(true);
	}
	
	public virtual void foundTarget(bool valor){
		Debug.Log("found " + valor);
		transparencia.x = 0 ;
		aroMarAlpha = 0;
		
		lerpedColor = color1	;
		lerpedColorSpec = color1_spc;
		
		myMaterial.material.SetColor("_BaseColor", lerpedColor);
		myMaterial.material.SetColor("_SpecularColor", lerpedColorSpec);
		
		
		timer = 2 + Time.time;		
		animar = valor;
	}
	
	
	public virtual void Update () {
		
		if(animar && timer < Time.time ){
			
		// Each frame moves a 0.6·deltaTime fraction of the remaining gap from the current value,
		// so the colors approach color2 ever more slowly and never exactly reach it.
		lerpedColor = Color.Lerp( lerpedColor , color2 , 0.6f * Time.deltaTime )	;
		lerpedColorSpec = Color.Lerp( lerpedColorSpec , color2_spc , 0.6f * Time.deltaTime )	;
		
		myMaterial.material.SetColor("_BaseColor", lerpedColor);
		myMaterial.material.SetColor("_SpecularColor", lerpedColorSpec);
		
		}
	}
}
