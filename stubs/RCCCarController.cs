// Stand-in for the car controller asset (controller and follow camera): not the asset. There is no
// driving; the host moves the game on with messages.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
