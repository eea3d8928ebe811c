/*
 * Barrel that, when the car enters its trigger, damages the car, flings itself with a random
 * impulse and hands itself to the shared explosion particle system. Its first child acts as a
 * blast zone that can be switched on for one second.
 */
using UnityEngine;

public class BarellController : MonoBehaviour
{
    ParticleExplosion expSystem;
    CarController car;
    Rigidbody2D rigit;
    public int damage;
    public Vector3 savedPosition;
    GameObject explosionArea;

    void Start()
    {
        Getter();
        // Keeps the starting local x and z but fixes y at 60.
        savedPosition = new Vector3(transform.localPosition.x, 60, transform.localPosition.z);
    }
    void Update()
    {

    }

    void Getter()
    {
        rigit = GetComponent<Rigidbody2D>();
        expSystem = GameObject.Find("Explosion").GetComponent<ParticleExplosion>();
        car = GameObject.Find("Player").GetComponent<CarController>();
        // The blast zone must be child 0; reordering the children breaks ExplosionAreaOn and
        // ExplosionAreaOff.
        explosionArea = transform.GetChild(0).gameObject;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Car")
        {
            car.TakeDamage(damage);
            Explosion();
        }
    }

    public void ExplosionAreaOn()
    {
        explosionArea.SetActive(true);
        // The zone is turned off by method name after one second, so renaming ExplosionAreaOff
        // silently stops the switch-off.
        Invoke("ExplosionAreaOff", 1f);
    }

    public void ExplosionAreaOff()
    {
        explosionArea.SetActive(false);
    }

    public void Explosion()
    {
        expSystem.transform.position = transform.position;
        // The collider is disabled first so the car cannot trigger this barrel again while it
        // flies off.
        GetComponent<Collider2D>().enabled = false;
        // The impulse goes left by 0 to 4 units and up by 2 to 4 units.
        rigit.AddForce(new Vector2(Random.Range(-4f, 0f), Random.Range(2f, 4f)), ForceMode2D.Impulse);
        expSystem.Explosion(this);
    }



}
