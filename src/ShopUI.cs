using UnityEngine;

public class ShopUI : MonoBehaviour
{
}
