/*
 * Enables the sword's collider only while this object's y position exactly equals EndPoint's y,
 * and does nothing when no collider is assigned.
 */
using UnityEngine;

public class CoverAndSword : MonoBehaviour
{
    public Transform EndPoint;
    public BoxCollider2D SwordCollider;
    

    void Update()
    {
        if (SwordCollider != null)
        {
            CheckIfOpen();
        }
    }

    private void CheckIfOpen()
    {
        SwordCollider.enabled = transform.position.y == EndPoint.position.y;
    }
}
