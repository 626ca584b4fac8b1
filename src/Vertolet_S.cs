/*
 * Same helicopter behaviour with shooting: within 24 units of the plane it starts both the random
 * movement draws and firing, keeping one bullet alive at a time that flies along its own heading
 * at 20 units per second. Everything except the rotor stops while the plane is missing or the
 * shared level-complete flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Vertolet_S : MonoBehaviour{
	GameObject samolet, obsh_perem;
	bool nachat_vichisleniya;
	bool dvijenie_razresheno;
	GameObject vint;
	float skorost_korablya = 2.3f;
	float skorost_vrasheniya = 1000f;
	float skorost_puli = 20f;
	public GameObject pulya_abstr;
	GameObject pulya;
	bool strelba_razreshena;

	void Start(){
		samolet = GameObject.Find("___Samolet");
		obsh_perem = GameObject.Find("___obshih_peremennih");
		vint = transform.GetChild(1).gameObject;
		if (Random.Range(0, 1000) < 500) transform.Rotate(0, 180, 0, Space.Self); 
	}

	void Update(){
		vint.transform.Rotate(0f, skorost_vrasheniya * Time.deltaTime, 0f, Space.Self);
		// The non-short-circuit | evaluates both sides, so the shared object must exist even after
		// the plane is gone.
		if (samolet == null | obsh_perem.GetComponent<Klass_Obshih_Peremennih>().deystviya_pri_Zavershenii_Urovnya) return;
		if (transform.position.z - samolet.transform.position.z < 24f){
			nachat_vichisleniya = true;
			strelba_razreshena = true;
		}
		Dvijenie_Tehniki();
		Vistrel();
		Unichtojenie_Tehiki();
	}

	private void FixedUpdate() {
		Vichisleniya_dla_razresheniya_Dvijeniya();
	}

	void OnTriggerEnter(Collider other){
		// Touching an object tagged Zemlya turns the helicopter around.
		if (other.tag == "Zemlya"){
			transform.Rotate(0, 180, 0, Space.Self);
		}
	}

	void Vichisleniya_dla_razresheniya_Dvijeniya(){
		if(!nachat_vichisleniya) return;
		// Succeeds with a chance of one in the level's array value when that value exceeds 10, and
		// the permission is permanent.
		if (Random.Range(0, obsh_perem.GetComponent<Klass_Obshih_Peremennih>().massiv_dlya_razresheniya_dvijeniya_tehniki[SceneManager.GetActiveScene().buildIndex]) == 10){
			dvijenie_razresheno = true;
		}
	}

	void Dvijenie_Tehniki(){
		if (dvijenie_razresheno) transform.Translate(0, 0, skorost_korablya * Time.deltaTime, Space.Self);
	}

	void Vistrel(){
		if (!strelba_razreshena) return;
		// A bullet is respawned only after the previous one is destroyed, since destroyed objects
		// compare equal to null.
		if (pulya == null){
			pulya = Instantiate(pulya_abstr);
			pulya.transform.position = transform.position;
			pulya.transform.rotation = transform.rotation;
			pulya.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * skorost_puli, ForceMode.VelocityChange);
		}
	}

	void Unichtojenie_Tehiki(){
		// Removed once the plane has flown 6 units past it on Z.
		if (samolet.transform.position.z - transform.position.z > 6f){
			Destroy(gameObject);
		}
	}
}
