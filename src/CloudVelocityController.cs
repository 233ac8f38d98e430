/*
 * Gives the cloud a constant horizontal velocity at start and wraps it back to xOfReSpawn once its
 * local x passes xOfOutScreen.
 */
using UnityEngine;

public class CloudVelocityController : MonoBehaviour
{
    public float speed;
    public float xOfReSpawn = -27.25f;
    public float xOfOutScreen = 20f;

    // Use this for initialization
    void Start()
    {
        Vector2 p = GetComponent<Rigidbody2D>().velocity;
        p.x = speed;
        GetComponent<Rigidbody2D>().velocity = p;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the right edge is checked, so wrapping works for a positive speed.
        if (transform.localPosition.x > xOfOutScreen)
        {
            Vector3 p = transform.localPosition;
            p.x = xOfReSpawn;
            transform.localPosition = p;
        }
    }
}
