/*
 * Fades a set of UI texts in and out together. resetColor makes them transparent, sets the target
 * alpha to 1 and turns animation on or off. resetAlphaColor switches the target to 0.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class textoAlpha : MonoBehaviour {

	public	Text[] textos;
	private float alpha_ = 0f;
	private bool activo = false;
	private float alphaValor = 1.0f;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void resetColor(bool id){
		alpha_ = 0;
		alphaValor = 1.0f;
		for(int i = 0 ; i < textos.Length; i++){
			Color color = textos[i].color;
			color.a = alpha_;
			textos[i].color = color;
		}
		activo = id;
		
	}
	
	public virtual void resetAlphaColor(){
		 alphaValor = 0;
		 
	}
	// Update is called once per frame
	public virtual void Update () {
		if(activo){
			
			for(int i = 0 ; i < textos.Length; i++){
				// Lerping by 1.5·deltaTime from the current alpha approaches the target without
				// ever reaching it exactly.
				alpha_ = Mathf.Lerp(textos[i].color.a, alphaValor , 1.5f * Time.deltaTime);
				Color color = textos[i].color;
				color.a = alpha_;
				textos[i].color = color;
			}
			
		}
	}
}
