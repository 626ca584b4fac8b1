using UnityEngine;

public class Samolet : MonoBehaviour
{

     public Klass_Obshih_Peremennih ssilka_naKlass_obshih;

    public GameObject vzriv_abstr;
    public GameObject vzriv_jeltiy_abstr;

    public AudioSource audioSource_fuel;

    void Start()
    {
      
    }

   
    void Update()
    {
     
    }


    // Ниже метод отрабатывающий столкновение с каким либо объектом
    void OnTriggerEnter(Collider other)
    {

        // "Fuel" is not in this list, so flying through depots is harmless and triggers
        // refuelling.
        if ( other.tag == "Korabl"   |  other.tag == "Vertolet"  | other.tag == "Shar" | other.tag == "Shattle")
        {   // столкновение с техникой

            // Анимация и эффекты при попадании в технику
            GameObject vzr = Instantiate(vzriv_abstr);
            vzr.transform.position = transform.position;

            GameObject vzr_jeltiy = Instantiate(vzriv_jeltiy_abstr);
            vzr_jeltiy.transform.position = transform.position;

            // Only the plane object is destroyed here; the loss handling is not triggered from
            // this method.
            Destroy(gameObject);     // Уничтожение самого самолёта
        }

        if (other.tag == "Zemlya")
        {   // столкновение с землёй

          
            // Анимация и эффекты для самолётика
            GameObject vzr = Instantiate(vzriv_abstr);
            vzr.transform.position = transform.position;

            GameObject vzr_jeltiy = Instantiate(vzriv_jeltiy_abstr);
            vzr_jeltiy.transform.position = transform.position;


            Destroy(gameObject);     // Уничтожение самого самолёта
        }

        if ( other.tag == "Finish")  // попадание на точку Финиша
        {
            // Deystviya_pri_Zavershenii_Urovnya guards itself against repeated calls.
            ssilka_naKlass_obshih.Deystviya_pri_Zavershenii_Urovnya ();   // вызов метода, который выбирается при завершении уровня
        }

        // The bonus is removed so that it grants exactly one plane.
        if ( other.tag == "Samolet_Bonus")
        {
            ssilka_naKlass_obshih.Vzyali_Samolet_Bonus ();

            Destroy ( other.gameObject);   // уничтожаем объект бонуса
        }
    }
}
