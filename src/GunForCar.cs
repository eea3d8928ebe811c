/*
 * Fires a 2D raycast when Shoot is called. A hit on a zombie deals damage; a hit on a barrel
 * detonates it. Either hit flashes a hit sprite for 0.05 s. Damage comes from the "Attack"
 * preference and defaults to 1. A repeating ReloadShoot timer clears the cooldown flag every
 * cooldown seconds, so the fire rate follows that fixed timer rather than the time since the last
 * shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunForCar : MonoBehaviour {

    public int attackDamage;
    public float range;
    public ParticleSystem hitEffector;
    Animator gunAnimator;
    public GameObject hitSprite;
    CarController car;
    bool shootOnCooldown;
    public float cooldown;

    void Start()
    {
        gunAnimator = GetComponent<Animator>();
        car = transform.parent.GetComponent<CarController>();
        attackDamage = PlayerPrefs.GetInt("Attack", 1);
        // The cooldown is read once here; changing the field later does not retime the repeat.
        InvokeRepeating("ReloadShoot", 0.05f, cooldown);
    }

    void Update()
    {

    }

    public void Shoot()
    {
        if (car.alive)
        {
            // A shot on cooldown does nothing.
            if (!shootOnCooldown)
            {
                gunAnimator.Play("Shoot");
                PerformShoot();
            }
            // Set even when the shot was blocked; only the next ReloadShoot tick clears it.
            shootOnCooldown = true;
        }
    }

    void ReloadShoot()
    {
        shootOnCooldown = false;
    }

    void PerformShoot()
    {
        // Uses the gun's right x with a fixed y of -0.1, so the ray points ahead and slightly down
        // whatever the gun's vertical tilt.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector3(transform.right.x, -0.1f), range);

        if (hit)
        {
            if (hit.transform.tag == "zombie")
            {
                hitSprite.transform.position = hit.point;
                hitSprite.SetActive(true);
                StartCoroutine(HitEffect(hit));
                hit.transform.GetComponent<Zombie>().TakeDamage(attackDamage);
            }

            // The tags are checked one after the other; a hit on any other tag does nothing.
            if (hit.transform.tag == "Barrel")
            {
                hitSprite.transform.position = hit.point;
                hitSprite.SetActive(true);
                StartCoroutine(HitEffect(hit));
                hit.transform.GetComponent<BarellController>().Explosion();
                hit.transform.GetComponent<BarellController>().ExplosionAreaOn();
            }
        }
    }

    IEnumerator HitEffect(RaycastHit2D hit)
    {
        yield return new WaitForSeconds(0.05f);
        hitSprite.SetActive(false);
    }
}
