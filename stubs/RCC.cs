// Stand-in for the third-party car controller and its chase camera. The host (the example) does
// the player's driving, and moves the bus only while its RCC_CarControllerV3 is enabled.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
