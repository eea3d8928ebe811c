using UnityEngine;

/// <summary>
/// A zombie on a block's spawn point. It walks while alive, and a dead one leaves play, its
/// collider off, until its block comes back and resets it.
/// </summary>
public class Zombie : MonoBehaviour
{
    public int maxHealth;
    public int health;
    public bool movingLeft;
    public float speed;
    public ParticleSystem blood;
    bool alive = true;

    void Start()
    {
        health = maxHealth;
    }

    void Update()
    {
        if (alive)
        {
            float direction = movingLeft ? -1 : 1;
            transform.position += new Vector3(direction * speed * Time.deltaTime, 0);
        }
    }

    public void TakeDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        alive = false;
        GetComponent<Collider2D>().enabled = false;
        GameUI.instance.zombiesKilled++;
        // The coin's Coin sits on its child.
        GameObject coin = ObjectPooler.GetCoin();
        coin.transform.position = transform.position;
        coin.transform.GetChild(0).GetComponent<Coin>().DropZombie();
    }

    public void Bleed()
    {
        blood.Play();
    }

    public void ResetZombie()
    {
        health = maxHealth;
        alive = true;
        GetComponent<Collider2D>().enabled = true;
        transform.localPosition = Vector3.zero;
    }
}
