using UnityEngine;

/// <summary>
/// Marks a character's collider. POS_collider and hurdlesRUN switch it off and on together with the
/// character's CapsuleCollider.
/// </summary>
public class ColliderScript : MonoBehaviour
{
}
