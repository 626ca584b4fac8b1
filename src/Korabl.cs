using UnityEngine;
using UnityEngine.SceneManagement;

public class Korabl : MonoBehaviour
{

    GameObject samolet;
    GameObject _obsh_perem;

    float skorost_korablya = 1.8f;

    bool nachat_vichisleniya = false;
    bool dvijenie_razresheno = false;

    
    void Start()
    {
        samolet =  GameObject.Find("___Samolet");
        _obsh_perem = GameObject.Find("___obshih_peremennih");

        // Random facing, 50/50.
        if (Random.Range (0, 1000) < 500)
        {
            transform.Rotate(0, 180, 0, Space.World);   // Разворачиваем визуально с 50% вероятностью
        }
    }


    void Update()
    {
        // The plane object is destroyed when it crashes; this stops null dereferences after that.
        if (samolet == null )
        {
            return;
        }


        // Starts the movement rolls once the plane is within 24 units along z.
        if ( transform.position.z - samolet.transform.position.z < 24 )
        {
            nachat_vichisleniya = true;
        }


        Dvijenie_Tehniki();

        Unichtojenie_Tehiki();
    }

    void FixedUpdate ()
    {
        Vichisleniya_dla_razresheniya_Dvijeniya ();   // вычисления для движения техники;  в первое число равно 10,то дижене разрешено; при разрезении отрисовывается движение и выполнение других функций
    }


    void OnTriggerEnter ( Collider other)
    {
        // Turning on contact with ground reverses travel, because Translate moves along the facing.
        if (other.tag == "Zemlya")
        {
            transform.Rotate(0, 180, 0, Space.World);   // Разворачиваем визуально

        }

    }

    void Vichisleniya_dla_razresheniya_Dvijeniya ()
    {

        if (!nachat_vichisleniya)
        {
            return;
        }

        // Random.Range(int,int) excludes the upper bound, so with a bound of 10 or less the roll
        // can never equal 10 and the vehicle never moves. For example, a bound of 700 gives a
        // 1/700 chance per physics step.
        if ( Random.Range(0, _obsh_perem.GetComponent<Klass_Obshih_Peremennih> ().massiv_dlya_razresheniya_dvijeniya_tehniki [ SceneManager.GetActiveScene().buildIndex]) == 10)
        {
            dvijenie_razresheno = true;
        }
    }

    void Dvijenie_Tehniki ()
    {
        if (dvijenie_razresheno)
        {
            transform.Translate(0, 0, skorost_korablya * Time.deltaTime, Space.Self);   // Двигаем вперёд
        }
    }

    void Unichtojenie_Tehiki()
    {
        // Removed once the plane is more than 6 units past it along z.
        if (samolet.transform.position.z - transform.position.z > 6)  // если дистанция от самолётика до техники больше 6
        {
            Destroy(gameObject);    // уничтожаем технику
        }
    }

}
