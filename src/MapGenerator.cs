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
        float endPoint = Camera.main.orthographicSize;
        float endBound = 0f;
        mapTransform.localScale = scaleVector;
        mapTransform.position = Vector3.zero;

        // Calculation
        Transform child = null;
        for (int i = 0; i < mapTransform.childCount; i++)
        {
            child = mapTransform.GetChild(i);
            SpriteRenderer childRenderer = child.GetComponent<SpriteRenderer>();
        }

        child = mapTransform.GetChild(mapTransform.childCount - 1);
        SpriteRenderer childRen = child.GetComponent<SpriteRenderer>();
        
        endBound = child.position.y + childRen.bounds.size.y / 2f;        
        cam.SetBoundary(0f, endBound);
    }

    private Vector2 CalculateScaleVector()
    {
        Vector2 result = Vector2.zero;

        float cameraDimension = Camera.main.orthographicSize * 2;
        float wantedWidth = cameraDimension * Screen.width / Screen.height;

        result = new Vector2(wantedWidth * 100f / BASE_WIDTH, wantedWidth * 100f / BASE_WIDTH);

        return result;
    }

}
