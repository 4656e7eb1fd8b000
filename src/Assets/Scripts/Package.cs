/*
 * Deactivates the object once it falls below y = -10, so an inactive-object pool can reuse it.
 */
using UnityEngine;

public class Package : MonoBehaviour 
{
    void Update()
    {
        if (transform.position.y < -10)
        {
            gameObject.SetActive(false);
        }
    }
}
