/*
 * Publishes this block's top surface Y to CollisionHelper as the ground height.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
    private void Awake()
    {
        CollisionHelper.GroundY = transform.position.y + transform.localScale.y * 0.5f;
    }
}
