using MivaTia.GuiTools;
using UnityEngine;

/// <summary>
/// Class that manages the camera movement.
/// </summary>
public class FollowerCamera : MonoBehaviour
{
    /// <summary>
    /// The cached camera transform.
    /// </summary>
    private Transform cachedTransform;
    
    /// <summary>
    /// The transform of the target object which the camera is following.
    /// </summary>
    public Transform target;

    /// <summary>
    /// Half of the screen height, in world units.
    /// </summary>
    public static float halfScreenHeight;
    
    /// <summary>
    /// The unreachable positon of the bottom border of the screen.
    /// </summary>
    public static float clearPosition;
    
    /// <summary>
    /// The margin test to check if the player has reached the unreachable position.
    /// </summary>
    private float clearPositionOffset = 1;
    
    /// <summary>
    /// The offset added to the target object.
    /// </summary>
    public static readonly float offset = 1f;

    /// <summary>
    /// Caches the camera transform and calculates the screen height.
    /// </summary>
    public void Start()
    {
        cachedTransform = transform;
        
        Camera cachedCamera = camera;
        // Both edges are sampled at the far clip plane distance, so the height is measured at that
        // depth.
        float min = cachedCamera.ViewportToWorldPoint(new Vector3(0, 0, cachedCamera.farClipPlane)).y;
        float max = cachedCamera.ViewportToWorldPoint(new Vector3(0, 1, cachedCamera.farClipPlane)).y;
        halfScreenHeight = (max - min) * 0.5f;

        if (target != null)
        {
            // This must come after cachedTransform is set, because GetTargetPosition reads it.
            cachedTransform.position = GetTargetPosition();
        }
    }

    /// <summary>
    /// Changes the camera position, following the player.
    /// </summary>
    public void LateUpdate()
    {
        // LateUpdate runs after every Update this frame, so the target has already moved.
        if (target != null)
        {
            cachedTransform.position = GetTargetPosition();
            // This is the bottom screen edge raised by clearPositionOffset. With camera y 20 and
            // halfScreenHeight 5 it gives 16.
            clearPosition = cachedTransform.position.y - halfScreenHeight + clearPositionOffset;
        }
    }

    /// <summary>
    /// Gets the camera position based on the target position.
    /// The camera doesn't move downwards, it's static if the target is below its position.
    /// The camera moves upwards or to the sides following the player.
    /// </summary>
    /// <returns>
    /// The camera new position.
    /// </returns>
    private Vector3 GetTargetPosition()
    {
        float yPosition = 0;
        // The camera never moves down. With target y 3 and offset 1 it aims for 4, so a camera
        // already at 5 stays at 5.
        if (target.position.y + offset > cachedTransform.position.y)
        {
            yPosition = target.position.y + offset;
        }
        else
        {
            yPosition = cachedTransform.position.y;
        }

        return new Vector3(target.position.x, yPosition, cachedTransform.position.z);
    }
}
