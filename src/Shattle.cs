/*
 * Shuttle that sweeps sideways along world X at 6 units per second regardless of where the plane
 * is. It wraps to the opposite edge and is destroyed once the plane is more than 6 units past it
 * on z.
 */
using UnityEngine;

public class Shattle : MonoBehaviour
{

    GameObject samolet;
    int napravlenie = 1;   // 1,если двигается ввправо,-1,если двигаешься налево

    float skorost_korablya = 6f;

    float levaya_koord_X = -26;
    float pravaya_koord_X =  26;

    void Start()
    {
        samolet = GameObject.Find("___Samolet");

        // The 180-degree turn is only visual; because movement uses Space.World, napravlenie alone
        // decides the direction.
        if (Random.Range(0, 1000) < 500)
        {
            transform.Rotate(0, 180, 0, Space.World);   // Разворачиваем визуально с 50% вероятностью
            napravlenie = -1;                         // изменение образлавления движения

        }
    }


    void Update()
    {
        if (samolet == null)
        {
            return;
        }


        Dvijenie_Tehniki();

        Unichtojenie_Tehiki();
    }


    void Dvijenie_Tehniki()
    {

        transform.Translate(napravlenie * skorost_korablya * Time.deltaTime,0, 0, Space.World);   // Двигаем вбок

        // The shuttle wraps instead of bouncing: moving right at x 26.1 it jumps to x -26 and
        // keeps its direction.
        if (napravlenie == 1 &  transform.position.x > pravaya_koord_X)
        {
            transform.position = new Vector3 (levaya_koord_X,transform.position.y, transform.position.z);
           
        }

        if (napravlenie == -1 & transform.position.x < levaya_koord_X)
        {
            transform.position = new Vector3 (pravaya_koord_X,transform.position.y, transform.position.z);
        }

    }

    void Unichtojenie_Tehiki()
    {
        if (samolet.transform.position.z - transform.position.z > 6)  // если дистанция от самолётика до техники больше 6
        {
            Destroy(gameObject);    // уничтожаем технику
        }
    }
}
