/*
 * Makes the player jump as soon as the button is pressed rather than on release, going through
 * GameUI.instance.player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JumpButton : Button, IPointerDownHandler
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        GameUI.instance.player.Jump();
    }
}
