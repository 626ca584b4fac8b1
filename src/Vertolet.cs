/*
 * Drives an enemy helicopter: its rotor spins every frame and it starts facing one of two opposite
 * headings at random. Once the plane is within 24 units, a random draw each physics step may start
 * it flying forward, and it keeps moving until it is 6 units behind the plane and is removed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Vertolet : MonoBehaviour{
	GameObject samolet, obsh_perem;
	bool nachat_vichisleniya;
	bool dvijenie_razresheno;
	GameObject vint;
	float skorost_korablya = 2.3f;
	float skorost_vrasheniya = 1000f;

	void Start(){
		samolet = GameObject.Find("___Samolet");
		obsh_perem = GameObject.Find("___obshih_peremennih");
		vint = transform.GetChild(1).gameObject;
		// Integer Random.Range excludes its upper bound, so values 0 to 499 out of 1000 give an
		// even chance of a half turn.
		if (Random.Range(0, 1000) < 500) transform.Rotate(0, 180, 0, Space.Self); 
	}

	void Update(){
		vint.transform.Rotate(0f, skorost_vrasheniya * Time.deltaTime, 0f, Space.Self);
		if (samolet == null) return;
		if (transform.position.z - samolet.transform.position.z < 24f) nachat_vichisleniya = true;
		Dvijenie_Tehniki();
		Unichtojenie_Tehiki();
	}

	private void FixedUpdate() {
		Vichisleniya_dla_razresheniya_Dvijeniya();
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Zemlya"){
			transform.Rotate(0, 180, 0, Space.Self);
		}
	}

	void Vichisleniya_dla_razresheniya_Dvijeniya(){
		if(!nachat_vichisleniya) return;
		// A draw succeeds with a chance of one in the level's array value, looked up by scene
		// build index, when that value exceeds 10; once movement is allowed it is never turned
		// off.
		if (Random.Range(0, obsh_perem.GetComponent<Klass_Obshih_Peremennih>().massiv_dlya_razresheniya_dvijeniya_tehniki[SceneManager.GetActiveScene().buildIndex]) == 10){
			dvijenie_razresheno = true;
		}
	}

	void Dvijenie_Tehniki(){
		if (dvijenie_razresheno) transform.Translate(0, 0, skorost_korablya * Time.deltaTime, Space.Self);
	}

	void Unichtojenie_Tehiki(){
		if (samolet.transform.position.z - transform.position.z > 6f){
			Destroy(gameObject);
		}
	}
}
