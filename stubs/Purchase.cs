// Stand-in for the in-app purchase manager: nothing is bought.
using UnityEngine;

public class Purchase : MonoBehaviour
{
}
