using UnityEngine;
using System.Collections;

/// <summary>
/// Manages the linear movement of a platform or enemy:
/// It can be configurated with a speed and a target point to move in a yoyo way
/// to or from its actual position.
/// </summary>
public class LinearMovement : MonoBehaviour
{
    /// <summary>
    /// The cached transform.
    /// </summary>
    private Transform _cachedTransform;
    /// <summary>
    /// The cached transform getter.
    /// </summary>
    /// <value>
    /// The cached transform.
    /// </value>
    public Transform cachedTransform
    {
        get
        {
            // The transform is fetched lazily, so it works when GameManager reads it right after
            // Instantiate.
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }

    /// <summary>
    /// The target point to move. 
    /// </summary>
    public Vector2 targetPoint;
    
    /// <summary>
    /// The speed.
    /// </summary>
    public float speed;

    /// <summary>
    /// Determines if the original position is the final point or the target point is.
    /// </summary>
    public bool reverseMovement;

    /// <summary>
    /// Start the movement.
    /// </summary>
    private void Start()
    {
        // Speed 0 means the object never moves.
        if (speed != 0)
        {
            if (reverseMovement)
            {
                //Swap start and final points.
                Vector3 temp = cachedTransform.position;
                // In reverse, the object starts at targetPoint and travels to where it was placed.
                cachedTransform.position = targetPoint;
                StartCoroutine(Move(temp));
            }
            else
            {
                StartCoroutine(Move(targetPoint));
            }
        }
    }

    /// <summary>
    /// Moves the platform towards the target position.
    /// </summary>
    /// <param name="p">
    /// The target point.
    /// </param>
    /// <returns></returns>
    IEnumerator Move(Vector3 p)
    {
        // Matching z keeps movement in the xy plane, since targetPoint is a Vector2.
        p.z = cachedTransform.position.z;
        // The starting point becomes the next leg's target, so the object ping-pongs between the
        // two ends.
        Vector3 nextPosition = cachedTransform.position;
        while(cachedTransform.position != p)
        {
            // Speed is read every frame, so a change takes effect mid-leg.
            cachedTransform.position = Vector3.MoveTowards(cachedTransform.position, p, speed * Time.deltaTime);
            yield return null;
        }

        // Each leg starts the next, so movement only stops when the object is disabled or
        // destroyed.
        StartCoroutine(Move(nextPosition));
    }
}
