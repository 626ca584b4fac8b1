/*
 * Enemy bullet variant: it whistles on spawn and lives 1.1 seconds. On contact with vehicles or
 * the player plane it explodes, awards points through the shared Klass_Obshih_Peremennih, runs the
 * bonus-plane check and destroys both objects; ground hits remove it without any explosion.
 */
using UnityEngine;

public class Pulya_vert : MonoBehaviour
{
    
        float schetchik_vremeni = 0;
        public GameObject vzriv_abstr;
        public GameObject vzriv_jeltiy_abstr;

    private GameObject _obsh_perem;

    public AudioClip zvuk_svist_puli;

    void Start()
    {
        _obsh_perem = GameObject.Find("___obshih_peremennih");
        Play_Audio (zvuk_svist_puli);
    }

   
    void Update()
    {
        schetchik_vremeni += Time.deltaTime;

        if (schetchik_vremeni >= 1.1f)
        {
            Destroy(gameObject);   // уничтожение пули по расстоянию
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Samolet is in this list, so a hit destroys the player plane itself; the switch has no
        // case for that tag, so such a hit adds no points but still runs the plane check.
        if (other.transform.tag == "Korabl" | other.transform.tag == "Fuel"| other.transform.tag == "Shar"
            | other.transform.tag == "Shattle" | other.transform.tag == "Samolet")
        {   // анализ столкновения с техникой или самолётом
            // следующие действия при попадании в технику

            // Анимация и эффекты при попадании в технику
            GameObject vzr = Instantiate(vzriv_abstr);
            vzr.transform.position = transform.position;

            GameObject vzr_jeltiy = Instantiate(vzriv_jeltiy_abstr);
            vzr_jeltiy.transform.position = transform.position;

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
            // This runs even when no points were added, and it can then grant a plane only if the
            // current total already passes the next threshold.
            _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().Proverka_dobavleniya_Samoleta();


            //Уничтожение тех и других
            Destroy(other.gameObject);
            Destroy(gameObject);
        }


        // Unlike the player bullet, no explosion effects are spawned here.
        if (other.transform.tag == "Zemlya")      // при попадании в землю просто уничтожается пулька
        { 

            Destroy(gameObject);
        }

    }

    void Play_Audio(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

}
