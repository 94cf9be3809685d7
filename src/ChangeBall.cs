/*
 * Clicking this collider asks the gameplay controller to change the ball.
 */
using UnityEngine;

public class ChangeBall : MonoBehaviour
{
    void OnMouseDown()
    {
        GameplayControl.instance.ChangeBallClick();
    }
}
