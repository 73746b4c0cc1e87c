using UnityEngine;

/// <summary>
/// Spins by a fixed number of degrees per rendered frame, so speed depends on frame rate.
/// </summary>
public class RotaionScript3 : MonoBehaviour
{
    public float rotSpeed = 0.8f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + rotSpeed);
    }
}
