// Stand-in for Unity's standard 2D asset Camera2DFollow: the object it sits on follows target's x and y and keeps its own z.
using UnityEngine;

public class Camera2DFollow : MonoBehaviour
{
    public Transform target;

    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        Vector3 position = transform.position;
        transform.position = new Vector3(target.position.x, target.position.y, position.z);
    }
}
