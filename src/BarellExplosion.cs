/*
 * Blast trigger that kills any zombie-tagged object it touches and deals one point of damage to
 * the car.
 */
using UnityEngine;

public class BarellExplosion : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "zombie")
        {

            collision.transform.GetComponent<Zombie>().Die();
        }
        if (collision.tag == "Car")
        {

            collision.transform.GetComponent<CarController>().TakeDamage(1);
        }

    }
}
