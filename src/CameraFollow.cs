/*
 * Trails the target on x and z with Lerp smoothing while keeping the camera's starting height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public Transform target;
    public float smoothing = 5f;
	Vector3 offset;
    float y;

    public float speed = 7f;

	void Start ()
	{
        y = transform.position.y;
		offset = transform.position - target.position;
        offset.y = y;
	}
	
	void FixedUpdate ()
	{
		Vector3 targetCamPos = target.position + offset;

        targetCamPos.y = y;

        // At smoothing 5 and a 0.02 s step, each step covers 10% of the gap.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
