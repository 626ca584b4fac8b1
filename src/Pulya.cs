/*
 * Player bullet: it plays its whistle on spawn and removes itself after 1.2 seconds. On touching a
 * scored target it spawns two explosion effects, adds points to the shared
 * Klass_Obshih_Peremennih, asks it to check for a bonus plane, and destroys both itself and the
 * target; on the ground it only explodes and vanishes.
 */
using UnityEngine;

public class Pulya : MonoBehaviour
{

    /// <summary>
    /// The bullet's reach is bounded by this age in seconds rather than by distance travelled.
    /// </summary>
    float schetchik_vremeni = 0;
    public GameObject vzriv_abstr;
    public GameObject vzriv_jeltiy_abstr;

    private GameObject _obsh_perem;

    public AudioClip zvuk_svist_puli;

    void Start()
    {
        _obsh_perem = GameObject.Find("___obshih_peremennih");
        Play_Audio(zvuk_svist_puli);
    }

    void Update()
    {

        schetchik_vremeni += Time.deltaTime;

        if (schetchik_vremeni >= 1.2f)
        {
            Destroy(gameObject);   // уничтожение пули по расстоянию
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The non-short-circuit | evaluates every comparison but gives the same result as ||; a
        // target tag and Zemlya never match together, so only one of the two blocks runs per
        // contact.
        if ( other.transform.tag == "Korabl"   | other.transform.tag == "Fuel"  | other.transform.tag == "Vertolet" 
                                    | other.transform.tag == "Shar" |  other.transform.tag == "Shattle")
        {   // анализ столкновения с техникой
            // следующие действия при попадании в технику

            // Анимация и эффекты при попадании в технику
            GameObject vzr = Instantiate(vzriv_abstr);
            vzr.transform.position = transform.position;

            GameObject vzr_jeltiy = Instantiate(vzriv_jeltiy_abstr);
            vzr_jeltiy.transform.position = transform.position;


            // Score must be raised before the plane check below, which compares the new total
            // against thresholds of 10000 per awarded plane; e.g. at 9970 a Korabl hit reaches
            // 10000 and grants the first extra plane.
            switch (other.transform.tag)
            {
                case "Korabl":
                    _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov += 30;
                    break;
                case "Fuel":
                    _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov += 80;
                    break;
                case "Vertolet":
                    _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov += 60;
                    break;
                case "Shar":
                    _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov += 60;
                    break;
                case "Shattle":
                    _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov += 100;
                    break;
            }

            _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().Proverka_dobavleniya_Samoleta();   //  метод для проверки увеличение количество самолётов при нарастании очков

            //Уничтожение тех и других
            Destroy(other.gameObject);
            Destroy(gameObject);
        }


        if (other.transform.tag == "Zemlya")
        {   // анализ столкновения с землёй

            // анимация и эффекты при попадании в землю
            GameObject vzr = Instantiate(vzriv_abstr);
            vzr.transform.position = transform.position;

            GameObject vzr_jeltiy = Instantiate(vzriv_jeltiy_abstr);
            vzr_jeltiy.transform.position = transform.position;

            Destroy(gameObject);
        }

    }

    void Play_Audio  (AudioClip clip) 
    {
        GetComponent<AudioSource>().PlayOneShot (clip);
    }

}
