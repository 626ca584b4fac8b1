/*
 * Balloon obstacle: it faces a random way and becomes eligible to move once it is less than 24
 * units ahead of the plane on z. After a random draw it starts drifting forward at 1 unit per
 * second, and it is destroyed when the plane is more than 6 units past it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shar_vozdushniy : MonoBehaviour
{

    GameObject samolet;
    GameObject _obsh_perem;

    float skorost_korablya = 1f;

    bool nachat_vichisleniya = false;
    bool dvijenie_razresheno = false;


    void Start()
    {
        samolet = GameObject.Find("___Samolet");
        _obsh_perem = GameObject.Find("___obshih_peremennih");

        if (Random.Range(0, 1000) < 500)
        {
            transform.Rotate(0, 180, 0, Space.World);   // Разворачиваем визуально с 50% вероятностью
        }
    }


    void Update()
    {
        if (samolet == null)
        {
            return;
        }


        if (transform.position.z - samolet.transform.position.z < 24)
        {
            nachat_vichisleniya = true;
        }


        Dvijenie_Tehniki();

        Unichtojenie_Tehiki();
    }

    void FixedUpdate()
    {
        Vichisleniya_dla_razresheniya_Dvijeniya();   // вычисления для движения техники;  в первое число равно 10,то дижене разрешено; при разрезении отрисовывается движение и выполнение других функций
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Zemlya")
        {
            transform.Rotate(0, 180, 0, Space.World);   // Разворачиваем визуально
        }

    }

    /// <summary>
    /// Each physics step draws Random.Range(0, bound), with the bound taken from the shared table
    /// by scene build index, and movement starts for good when the draw returns 10. For example, a
    /// bound of 700 gives a 1 in 700 chance per step, and a bound of 10 or less can never return
    /// 10.
    /// </summary>
    void Vichisleniya_dla_razresheniya_Dvijeniya()
    {

        if (!nachat_vichisleniya)
        {
            return;
        }

        if (Random.Range(0, _obsh_perem.GetComponent<Klass_Obshih_Peremennih>().massiv_dlya_razresheniya_dvijeniya_tehniki[SceneManager.GetActiveScene().buildIndex]) == 10)
        {
            dvijenie_razresheno = true;
        }
    }

    void Dvijenie_Tehniki()
    {
        if (dvijenie_razresheno)
        {
            transform.Translate(0, 0, skorost_korablya * Time.deltaTime, Space.Self);   // Двигаем вперёд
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
