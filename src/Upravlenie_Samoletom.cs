/*
 * Flies the player's plane: each frame, key and on-screen fire input become flags that drive a
 * sideways drift that ramps up, a bank angle, a forward speed held between 1.5 and 5 that also
 * sets engine volume, steady travel along world Z, and a camera that trails behind. Only one
 * bullet exists at a time. Once Vzorvat_Samolet has destroyed the plane, each later frame mutes
 * the engine and runs the loss action instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Upravlenie_Samoletom : MonoBehaviour {
	public Klass_Obshih_Peremennih ssilka_na_Klass_obshih;
	GameObject samolet;
	public GameObject camera_nad_samoletom;
	public GameObject pulya_abstr, vzriv_abstr, vzriv_jeltiy_abstr;
	GameObject pulya;
	/// <summary>
	/// Sideways speed climbs 15 units per second while a turn key is held and is capped near 4; it
	/// goes back to zero on release or when the direction changes.
	/// </summary>
	float max_skorot_v_storonu = 4f, delta_izmeneniya_skorot_v_storonu = 15f, skorot_v_storonu;
	/// <summary>
	/// Last sideways direction, -1 left, 1 right, 0 none; Naklon_Samoleta uses its sign for the
	/// bank.
	/// </summary>
	int predidushee_napravlenie_v_storonu;
	float koefficient_dlya_naklona = 9f, ugol_naklona_samoleta;
	float skorost_samoleta = 3.2f;
	float otstavanie_cameri_ot_samoleta = 5.3f; // Насколько сильно камера отстаёт от самолёта
	float delta_izmeneniya_skorosti_samoleta = 6f, skorost_puly = 25f;
	const float max_skorost_samoleta = 5f;
	const float min_skorost_samoleta = 1.5f;
	public AudioSource audioSource_samolet;
	bool najata_knopka_vistrel, povorot_Levo, povorot_Pravo, povorot_Verh, povorot_Niz;
	
	void Start(){
		samolet = GameObject.Find("___Samolet");
	}

	/// <summary>
	/// The input flags must be refreshed before the movement steps read them, and the direction
	/// check runs after the speed ramp so that a fresh turn starts from zero rather than from the
	/// old speed.
	/// </summary>
	void Update(){
		if (samolet == null){
			audioSource_samolet.volume = 0f;
			ssilka_na_Klass_obshih.Deystviya_pri_Proigrishe();
			return;
		}
		Otslejivanie_Najatiya_Strelok();
		Izmenenie_Skorosti_V_storonu();
		Opredelenie_Izmeneniya_napravleniya_v_storonu();
		Peremeshenie_Samoleta_v_storonu();
		Naklon_Samoleta();
		Izmenenie_skorosti_samoleta();
		Polet_Samoleta();
		Peremeshenie_Cameri();
	}

	/// <summary>
	/// Speed is compared before adding, so it can end a frame slightly above 4, by at most one
	/// frame's step.
	/// </summary>
	void Izmenenie_Skorosti_V_storonu(){
		if (povorot_Levo | povorot_Pravo){
			if (skorot_v_storonu < max_skorot_v_storonu){
				skorot_v_storonu += Time.deltaTime * delta_izmeneniya_skorot_v_storonu;
			}
		}
		// Releasing the turn keys drops the sideways drift at once, with no easing.
		if (!povorot_Levo & !povorot_Pravo | (povorot_Levo & povorot_Pravo)){
			skorot_v_storonu = 0f;
		}
	}

	void Peremeshenie_Samoleta_v_storonu(){
		if (povorot_Levo){
			samolet.transform.Translate(-skorot_v_storonu * Time.deltaTime, 0, 0, Space.World);
		}
		if (povorot_Pravo){
			samolet.transform.Translate(skorot_v_storonu * Time.deltaTime, 0, 0, Space.World);
		}
	}

	void Opredelenie_Izmeneniya_napravleniya_v_storonu(){
		var newDir = 0;
		if (povorot_Levo){
			newDir = -1;
		} else if (povorot_Pravo){
			newDir = 1;
		}
		if (newDir != predidushee_napravlenie_v_storonu){
			skorot_v_storonu = 0;
			predidushee_napravlenie_v_storonu = newDir;
		}
	}

	void Naklon_Samoleta(){
		// At full sideways speed 4 the angle is 4 * 9 = 36 degrees; a left turn (direction -1)
		// rotates +36 about Z, and a right turn rotates -36.
		ugol_naklona_samoleta = skorot_v_storonu * koefficient_dlya_naklona;
		// Resetting to identity first keeps the bank from adding up across frames, and it also
		// discards any other rotation the plane had.
		samolet.transform.rotation = Quaternion.Euler(0, 0, 0);
		samolet.transform.Rotate(0, 0, ugol_naklona_samoleta * -predidushee_napravlenie_v_storonu);
	}

	void Peremeshenie_Cameri(){
		// The camera keeps its own height, follows the plane's X and sits 5.3 units behind it on
		// Z.
		camera_nad_samoletom.transform.position = new Vector3(samolet.transform.position.x, camera_nad_samoletom.transform.position.y, samolet.transform.position.z - otstavanie_cameri_ot_samoleta);
	}

	void Polet_Samoleta(){
		samolet.transform.Translate(0, 0, skorost_samoleta * Time.deltaTime, Space.World);
	}

	void Izmenenie_skorosti_samoleta(){
		// At 60 frames per second, holding up adds 0.1 per frame, so speed goes from 3.2 to the
		// cap of 5 in about 18 frames.
		if (povorot_Verh & !povorot_Niz){
			if (skorost_samoleta < max_skorost_samoleta){
				skorost_samoleta += Time.deltaTime * delta_izmeneniya_skorosti_samoleta;
			}
		}
		if (!povorot_Verh & povorot_Niz){
			if (skorost_samoleta > min_skorost_samoleta){
				skorost_samoleta -= Time.deltaTime * delta_izmeneniya_skorosti_samoleta;
			}
		}
		// Volume follows speed as a fraction of the maximum, e.g. 3.2 / 5 = 0.64, and is muted
		// while timeScale is 0.
		audioSource_samolet.volume = skorost_samoleta / max_skorost_samoleta;
		if (Time.timeScale == 0) audioSource_samolet.volume = 0f;
	}

	void Vistrel(){
		// A destroyed Unity object compares equal to null, so a new bullet is spawned only after
		// the previous one is gone.
		if (pulya == null){
			pulya = Instantiate(pulya_abstr);
			pulya.transform.position = samolet.transform.position;
			// Moves the bullet 0.3 units along its own forward axis so it starts just ahead of the
			// plane.
			pulya.transform.Translate(0, 0, 0.3f, Space.Self);
			pulya.GetComponent<Rigidbody>().AddRelativeForce(pulya.transform.forward * skorost_puly, ForceMode.VelocityChange);
		}
	}

	/// <summary>
	/// Both explosion effects appear at the plane's position before it is destroyed; Update sees
	/// the missing plane from the next frame on.
	/// </summary>
	public void Vzorvat_Samolet(){	
		Instantiate(vzriv_abstr).transform.position = samolet.transform.position;
		Instantiate(vzriv_jeltiy_abstr).transform.position = samolet.transform.position;
		Destroy(samolet);
	}

	public void On_Enter_Vistrel(){
		najata_knopka_vistrel = true;
	}

	public void On_Exit_Vistrel(){
		najata_knopka_vistrel = false;
	}

	void Otslejivanie_Najatiya_Strelok(){
		// When opposite arrows are held together they cancel, leaving both flags false.
		if(Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow)){
			povorot_Verh = true;
		} else {
			povorot_Verh = false;
		}
		if(Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.UpArrow)){
			povorot_Niz = true;
		} else {
			povorot_Niz = false;
		}
		if(Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
			povorot_Levo = true;
		} else {
			povorot_Levo = false;
		}
		if(Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow)){
			povorot_Pravo = true;
		} else {
			povorot_Pravo = false;
		}
		// The fire key, or the on-screen button held since On_Enter_Vistrel.
		if(Input.GetKey(KeyCode.LeftControl) || najata_knopka_vistrel){
			Vistrel();
		}
	}
}
