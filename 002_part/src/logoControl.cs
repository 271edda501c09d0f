/*
 * Fades a sprite in and then out on each target event. foundTarget makes it transparent and sets a
 * start time time_ seconds ahead. Update then raises alpha by 0.4 per second and later lowers it
 * by 0.6 per second.
 */
using UnityEngine;

[System.Serializable]
public class logoControl : MonoBehaviour {
	public SpriteRenderer imagen;
	public float time_ = 5.0f;
	public float time_desaparecer = 4.0f;
	private float timer = 0.0f;
	private bool animar = false;
	private int estado = 0;
	// Use this for initialization
	public virtual void Start () {
	}

	public virtual void foundTarget(bool valor){

		Color color = imagen.color;
		color.a = 0;
		imagen.color = color;

		timer = time_ + Time.time;
		animar = valor;
		estado = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(animar && timer < Time.time ){
			switch (estado){
				case 0:
					Color color_ = imagen.color;
					color_.a = Mathf.MoveTowards(imagen.color.a, 1, 0.4f * Time.deltaTime);
					imagen.color = color_;
					// Fading out begins time_desaparecer seconds after the start, even if alpha
					// has not yet reached 1.
					if(timer+time_desaparecer < Time.time)
						estado = 1;
				break;
				case 1:
					Color color_0 = imagen.color;
					color_0.a = Mathf.MoveTowards(imagen.color.a, 0, 0.6f * Time.deltaTime);
					imagen.color = color_0;
				break;
			}
		}
	}
}
