/*
 * Spins the object around z by rotSpeed degrees on each physics step.
 */
using UnityEngine;

public class roationscript : MonoBehaviour
{
    public float rotSpeed = 0.8f;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + rotSpeed);
    }
}
