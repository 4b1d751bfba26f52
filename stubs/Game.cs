// Plain stand-ins for the game's classes that the patches target; the game is not rebuilt.
using UnityEngine;

public class PhysGrabObject : MonoBehaviour
{
    public bool grabbedLocal;
}

public class CrystalBallValuable : MonoBehaviour
{
    public bool cameraInBall;

    // Pulls the camera into the ball.
    public void StateActive() => cameraInBall = true;
}

public class PlayerController : MonoBehaviour
{
    public float lookSpeed = 1f;

    public void OverrideLookSpeed(float speed) => lookSpeed = speed;
}

public class ValuableWizardTimeGlass : MonoBehaviour
{
    public PlayerController player = null!;

    // Slows the player's look speed.
    public void StateActive() => player.OverrideLookSpeed(0.2f);
}
