using UnityEngine;

public class Parallax : MonoBehaviour
{
    float xTilt;
    float yTilt;
    public float yValue;

    //Holds the target position of the object.
    Vector3 targetPos = Vector3.zero;

    Vector3 originalPos = Vector3.zero;

    //Populate these values with the one used in the project to get the corret position using the accelerometer.
    public float sensitivity = 1.0f;

    /// <summary>
    /// Maximum SmoothDamp speed in units per second. The smoothing time is fixed at 0.1 s.
    /// </summary>
    public float smoothSpeed = 0.5f;

    /// <summary>
    /// SmoothDamp's running velocity must persist between calls.
    /// </summary>
    Vector3 currentVelocity = Vector3.zero;



    /// <summary>
    /// Saving the original position in a variable.
    /// </summary>

    void Start()
    {
        // Anchor for the tilt offset, captured once. Example: acceleration.x 0.5 at sensitivity 2
        // targets 1 unit right of it.
        originalPos = gameObject.transform.position;
    }



    /// <summary>
    /// Runs on fixedTime.
    /// </summary>
    void FixedUpdate()
    {
        //Assign Accelerometer value to corret variable.
        xTilt = Input.acceleration.x;
        yTilt = -Input.acceleration.y;

        //Creating vector for new position based on original position.
        targetPos = new Vector3(originalPos.x + xTilt * sensitivity, originalPos.y, originalPos.z);
        //transform the object smoothly towards target pos. 
        gameObject.transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, 0.1f, smoothSpeed);

    }

}
