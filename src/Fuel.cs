using UnityEngine;

public class Fuel : MonoBehaviour
{

    private GameObject _obsh_perem;

    void Start()
    {
        _obsh_perem = GameObject.Find("___obshih_peremennih");
    }

    void Update()
    {
        // Silencing the source on pause also halts refuelling, since FixedUpdate checks the
        // volume; OnTriggerStay turns it back on after the pause.
        if (_obsh_perem.GetComponent<Klass_Obshih_Peremennih>().pause)
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }

    void FixedUpdate()
    {
        // Audio volume 1 doubles as the "plane is over this depot" flag set by the trigger
        // callbacks.
        if (GetComponent<AudioSource>().volume == 1)
        {
            // Refuels 0.4 per physics step against a drain of 0.03, so hovering gains 0.37 per
            // step.
            _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().fuel += 0.4f;
            // Fuel is capped at 100, the full value it starts from.
            if (_obsh_perem.GetComponent<Klass_Obshih_Peremennih>().fuel > 100)
            {
                _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().fuel = 100;
            }
        }
    }

    void OnTriggerEnter ( Collider other)
    {
        if (other.tag == "Samolet")
        {
            GetComponent<AudioSource>().volume = 1;
        }
    }

    void OnTriggerStay ( Collider other )
    {
        // Stops refuelling and its sound once the loss sequence has begun, even while the plane is
        // still inside; otherwise keeps them on while the plane stays inside.
        if (_obsh_perem.GetComponent<Klass_Obshih_Peremennih>().deystviya_pri_proigrishe_nachalis)
        {
            GetComponent<AudioSource>().volume = 0;
        } else if (other.tag == "Samolet")
        {
            GetComponent<AudioSource>().volume = 1;
        }
    }

    void OnTriggerExit (Collider other )
    {
        if (other.tag == "Samolet")
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }



}
