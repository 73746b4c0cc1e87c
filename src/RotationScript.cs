/*
 * Swings the object's z angle back and forth between two markers, advancing the lerp factor each
 * physics step and swapping the markers once it passes 1.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour {
    public float startMarker;
    public float endMarker;

    public float rotSpeed = 0.8f;

    public float speed = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        transform.eulerAngles = new Vector3(0, 0, Mathf.Lerp(startMarker, endMarker, rotSpeed));
        rotSpeed += speed * Time.deltaTime;

        if (rotSpeed > 1f)
        {
            float temp = startMarker;
            startMarker = endMarker;
            endMarker = temp;
            rotSpeed = 0.0f;
        }
	}
    
}
