/*
 * Follows the car while it is alive and past x = -0.636, aiming at the car shifted by xOffset and
 * yOffset. The car changes these offsets when it jumps, lands, gets slowed or dies.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public CarController carController;
    public float interpVelocity;
    [Range(0, 2)]
    public float xOffset;
    [Range(-2, 2)]
    public float yOffset;
    public Vector3 offset;
    private Vector3 targetPos;

    void Start()
    {
        targetPos = transform.position;
    }

    void Update()
    {
        CameraFollowUp();
    }

    void CameraFollowUp()
    {
        if (carController.alive)
        {
            if (carController.transform.position.x >= -0.636f)
            {
                Vector3 posNoZ = transform.position;
                // Z is taken from the car so that only the x and y distance count toward the
                // direction.
                posNoZ.z = carController.transform.position.z;

                Vector3 targetDirection = (carController.transform.position - posNoZ);

                targetDirection.x += xOffset;
                targetDirection.y += yOffset;
                // Speed grows with distance: a gap of 0.4 gives 2 units per second toward the
                // target, then the Lerp moves a quarter of the way to target plus offset each
                // frame.
                interpVelocity = targetDirection.magnitude * 5f;
                targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);
                transform.position = Vector3.Lerp(
                    transform.position,
                    targetPos + offset,
                    0.25f);
            }

        }

    }
}
