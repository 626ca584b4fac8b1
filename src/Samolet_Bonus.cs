/*
 * Spins the bonus pickup around world Y at 150 degrees per second.
 */
using UnityEngine;

public class Samolet_Bonus : MonoBehaviour
{

    float skorost_vrasheniya = 150;

    void Update()
    {
        transform.Rotate(0, skorost_vrasheniya * Time.deltaTime, 0, Space.World);
    }
}
