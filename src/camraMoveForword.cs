using UnityEngine;

/// <summary>
/// Moves the menu camera forward at speed while enabled; GameStart switches it off after 20 seconds.
/// </summary>
public class camraMoveForword : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }
}
