using UnityEngine;

/*
 * Scrolls the level map's camera up and down as the player drags, kept inside the boundary that
 * MapGenerator sets; targetPosition is where UpdateCamera puts it.
 */
public class WorldCameraBehaviour : MonoBehaviour
{
    public Vector3 targetPosition;

    private Camera cam;
    private float minY, maxY;
    private Vector3 lastMousePosition;

    void Awake()
    {
        cam = GetComponent<Camera>();
        targetPosition = transform.position;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePosition = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            targetPosition.y -= (Input.mousePosition.y - lastMousePosition.y) * cam.orthographicSize * 2 / cam.pixelHeight;
            lastMousePosition = Input.mousePosition;
            UpdateCamera();
        }
    }

    public void SetBoundary(float min, float max)
    {
        minY = min;
        maxY = max;
    }

    public void UpdateCamera()
    {
        targetPosition.y = Mathf.Clamp(targetPosition.y, minY, Mathf.Max(minY, maxY - cam.orthographicSize));
        transform.position = targetPosition;
    }
}
