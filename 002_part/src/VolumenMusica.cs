using UnityEngine;

[System.Serializable]
public class VolumenMusica : MonoBehaviour {

	public AudioSource musica;
	private float volumen = 0f;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void setVolumen (float id) {
		volumen=id;
	}

	// Update is called once per frame
	public virtual void Update () {
		// Lerp by 0.7 per second of frame time eases toward the target without ever snapping, so
		// volume approaches setVolumen's value asymptotically.
		musica.volume = Mathf.Lerp(musica.volume , volumen , 0.7f * Time.deltaTime);
	}
}
