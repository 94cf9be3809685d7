/*
 * Fits the map to the screen width and hands the camera its vertical limits.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public string path;
    public float BASE_WIDTH;

    [SerializeField]
    private WorldCameraBehaviour cam;

    void Start()
    {
        LoadMap();
    }

    /// <summary>
    /// Scales the map to the screen width and sets the camera boundary
    /// </summary>
    private void LoadMap()
    {
        Transform mapTransform;

        // Scaling and calculate boundary
        mapTransform = transform;
        Vector2 scaleVector = CalculateScaleVector();
        mapTransform.localScale = scaleVector;
        // Placing the map at the origin makes 0 the matching lower bound for the camera.
        mapTransform.position = Vector3.zero;

        // Calculation
        Transform child = mapTransform.GetChild(mapTransform.childCount - 1);
        SpriteRenderer childRen = child.GetComponent<SpriteRenderer>();
        
        float endBound = child.position.y + childRen.bounds.size.y / 2f;        
        cam.SetBoundary(0f, endBound);
    }

    private Vector2 CalculateScaleVector()
    {
        float cameraDimension = Camera.main.orthographicSize * 2;
        float wantedWidth = cameraDimension * Screen.width / Screen.height;

        // Visible world width is orthographicSize * 2 * width / height, and scale = width /
        // (BASE_WIDTH / 100); size 5 at 1080x1920 gives 5.625, and with BASE_WIDTH 720 a scale of
        // 0.78125.
        Vector2 result = new Vector2(wantedWidth * 100f / BASE_WIDTH, wantedWidth * 100f / BASE_WIDTH);

        return result;
    }

}
