using UnityEngine;

public class WheelJump : MonoBehaviour
{
}
