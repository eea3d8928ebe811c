/*
 * Coin that adds one gold and updates the gold display when the car touches it, then hides its
 * parent object; DropZombie plays its drop animation.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    Vector3 carPosition;
    Animator anim;

    void OnAwake()
    {
        anim = GetComponent<Animator>();
    }
    void Update()
    {

    }


    public void DropZombie()
    {
        // The Animator is fetched on each call before playing.
        anim = GetComponent<Animator>();
        anim.Play("coinDrop");
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Car")
        {
            CarController.gold += 1;
            GameUI.instance.UpdateGoldBar(CarController.gold);
            transform.parent.gameObject.SetActive(false);
        }
    }

    public void Deactivate()
    {

    }
}
