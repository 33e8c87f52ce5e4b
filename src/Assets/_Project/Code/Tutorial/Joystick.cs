using UnityEngine;

// The on-screen stick that walks the character: pushed towards a direction, released.
public class Joystick : MonoBehaviour
{
    public bool fingerOnJoystick;
    public Vector2 direction;

    public void Push(float x, float y)
    {
        direction = new Vector2(x, y);
        if (direction.sqrMagnitude > 1f)
        {
            direction = direction.normalized;
        }
        fingerOnJoystick = true;
    }

    public void Release()
    {
        fingerOnJoystick = false;
        direction = Vector2.zero;
    }

    public void showJoystick()
    {
        gameObject.SetActive(true);
    }

    public void hideJoystick()
    {
        Release();
        gameObject.SetActive(false);
    }
}
