/*
 * Keeps this object under the car: each frame it copies the car's x and z and pins y to -0.515,
 * after Start has snapped it to the car's full position once.
 */
using UnityEngine;

public class MoveJumpTrigger : MonoBehaviour
{
    [SerializeField]
    private Transform carTransform;
    Vector3 bufferVector;

    void Start()
    {
        bufferVector = carTransform.position;
        transform.position = bufferVector;
    }


    void Update()
    {
        bufferVector = carTransform.position;
        bufferVector.y = -0.515f;
        transform.position = bufferVector;
    }
}
