using UnityEngine;

public class CameraRotate : MonoBehaviour 
{

	public Transform target;
	private Vector3 point;
	public float speedMod = 0.3f;

   

	void Start()
	{
        
    }

    void OnEnable()
    {

    }
    /// <summary>
    /// Orbits the target at 10 degrees per second around world up, re-aiming each step before
    /// rotating.
    /// </summary>
    void FixedUpdate()
	{
      
            point = target.transform.position;//get target's coords
            transform.LookAt(point);//makes the camera look to it
            // Time.deltaTime returns the fixed step inside FixedUpdate, so the speed does not
            // depend on frame rate.
            transform.RotateAround(point, Vector3.up, 10 * Time.deltaTime);//rotates the camera around the target
      
	}
}
