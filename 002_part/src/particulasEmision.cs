/*
 * Plays bursts of particle systems in a timed sequence after a target event. Start turns emission
 * off on every system. foundTarget(true) schedules the first burst 11.5 seconds ahead, and
 * foundTarget(false) stops each system and halts the sequence. Update steps through stages 1 to 5,
 * each firing five random picks, and stops after the fifth because stage 6 has no case.
 */
using UnityEngine;

[System.Serializable]
public class particulasEmision : MonoBehaviour {
	
	public	ParticleSystem[] particulas;
	private int anima_particulas = 0;
	private float time_;

	// Use this for initialization
	public virtual void Start () {
		for(int i = 0 ; i < particulas.Length; i++)
			particulas[i].enableEmission = false ;

	}
	
	public virtual void foundTarget(bool valor){
		// parar todas las particulas
		for(int i = 0 ; i < particulas.Length; i++){
			if(!valor)
				particulas[i].Stop();
		}

		
		if(valor){
			time_ = Time.time + 3.5f + 8;
			anima_particulas = 1;
		
		}else
			anima_particulas = 0;
	}
	
	private void activatrParticles(){
		// Picks are independent, so one burst may hit the same system more than once and leave
		// others idle. Each play gets a random start delay between 0 and 0.8 seconds.
		int i = Random.Range(0 , particulas.Length);
		particulas[i].enableEmission = true ;
		particulas[i].startDelay = Random.Range(0f ,0.8f);
		particulas[i].Play();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		switch (anima_particulas){
			case 1:
				if(time_ < Time.time){
				Debug.Log("primero");
					time_ = Time.time + 7.5f;					
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					anima_particulas ++ ;
				}				
				break;			
			case 2:
				if(time_ < Time.time ){
				Debug.Log("segundo");
					// Once time_ has passed, this waits two more seconds. So the second burst
					// comes 9.5 seconds after the first, and later bursts come 6.5 seconds apart.
					if(time_ + 2.0f < Time.time){
						time_ = Time.time + 4.5f;
						activatrParticles();
						activatrParticles();
						activatrParticles();
						activatrParticles();
						activatrParticles();
						anima_particulas ++ ;
					}
				}
				break;
			case 3:
				if(time_ < Time.time && time_ + 2.0f < Time.time ){
				Debug.Log("tercero");
					time_ = Time.time + 4.5f;
					
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					
					anima_particulas ++ ;
				}
				break;	
			case 4:
				if(time_ < Time.time && time_ + 2.0f < Time.time ){
				Debug.Log("cuarto");
					
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					
					time_ = Time.time + 4.5f;
					anima_particulas ++ ;
				}
				break;		
			case 5:
				if(time_ < Time.time && time_ + 2.0f < Time.time ){
				Debug.Log("quinto");
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					activatrParticles();
					time_ = Time.time + 4.5f;
					anima_particulas ++ ;
				}
				break;
		}
	}
}
