using UnityEngine;

public class EndChecker : MonoBehaviour
{
    public Collision2D endCheck;
    public string triggerTag;
    int blocksTouched;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// triggerTag reads Block after entering a block and Fall after leaving the last one it touches.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Block")
        {
            blocksTouched++;
            triggerTag = collision.tag;
        }

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Block" && --blocksTouched == 0)
        {
            triggerTag = "Fall";
        }
    }
}
