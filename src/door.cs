using UnityEngine;

/// <summary>
/// The bus door: takes the one-shot open and close requests, plays them, and lets students off
/// while it is open.
/// </summary>
public class door : MonoBehaviour
{
    public static door instance { get; set; }

    public bool openDoor;
    public bool closeDoor;
    public bool dropNow;

    private Animator anim;

    /// <summary>
    /// The chosen bus is shown last, so its door is the one that opens.
    /// </summary>
    void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (openDoor)
        {
            openDoor = false;
            anim.Play("Open");
            dropNow = true;
        }
        if (closeDoor)
        {
            closeDoor = false;
            anim.Play("Close");
            dropNow = false;
        }
    }
}
