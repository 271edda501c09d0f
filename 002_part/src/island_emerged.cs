/*
 * Hides an island and its particle object whenever foundTarget runs. Eight seconds later it shows
 * both once, then moves the island each frame toward the end transform at velocity units per
 * second.
 */
using UnityEngine;

[System.Serializable]
public class island_emerged : MonoBehaviour {
	public Transform island;
	public Transform island_posIni ;
	public Transform island_posEnd ;
	public GameObject particulas;
	public	float velocity = 5.0f;
	private float timer = 0.0f;
	private bool emerged = false;
	private bool reActive = false;
	// Use this for initialization
	public virtual void Start () {
		foundTarget(true);
	}

	public virtual void foundTarget(bool valor){
		island.position = island_posIni.position;
		island.gameObject.SetActive(false);
		particulas.SetActive(false);
		// Each call restarts the eight-second wait from the current time. When valor is false,
		// Update never reveals or moves anything.
		timer = 8 + Time.time;
		emerged = valor;
		reActive = true;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	if( emerged && timer < Time.time ){
	
	
		if(reActive ){
			particulas.SetActive(true);
			particulas.GetComponent<Renderer>().enabled = true;
			island.gameObject.SetActive(true);
			reActive = false;
		}
		
		
		island.position = Vector3.MoveTowards(island.position , island_posEnd.position ,  velocity * Time.deltaTime);
	}
	
	
	}
}
