/*
 * Builds a flat grid of quads textured from a tile atlas, adds box colliders sized from that grid,
 * then keeps the object under the player's car each frame. Awake caches the mesh, the width of one
 * atlas tile and the "Player" object. Start must run CreateMeshGrid, DrawMesh and SetCollider in
 * that order, because the collider sizes read the finished mesh bounds. SetTile returns its choice
 * through the tilePositionX and tilePositionY fields, and CreateMeshGrid reads them right after
 * each call.
 */
using UnityEngine;

public class GroundGenerator : MonoBehaviour
{

    public Mesh mesh;
    Vector3[] vertices;
    int[] triangles;
    Vector2[] uv;

    public float cellSize;
    public Vector3 gridOffset;
    public int gridSizeX;
    public int gridSizeY;
    public float blockPixelSize = 7;
    public float tilePositionX;
    public float tilePositionY;
    /// <summary>
    /// Width of one atlas tile in UV space; with blockPixelSize 7 it is 1/7, about 0.143.
    /// </summary>
    float tilePercent;
    GameObject car;

    void Awake()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        tilePercent = 1f / blockPixelSize;
        // If no object is named "Player", Find returns null and FollowCar throws on every frame.
        car = GameObject.Find("Player");
    }

    private void Start()
    {
        CreateMeshGrid();
        DrawMesh();
        SetCollider();
    }

    private void Update()
    {
        FollowCar();
    }

    void FollowCar()
    {
        // Only x follows the car, 2.5 units behind it; y is fixed at -3.5 and z at 0.
        transform.position = new Vector3(car.transform.position.x-2.5f, -3.5f);
    }


    void SetCollider()
    {
        BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
        // Needs a first child; the check collider is added to it and the child is turned 90
        // degrees about x.
        BoxCollider2D leftCheck = transform.GetChild(0).gameObject.AddComponent<BoxCollider2D>();
        transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

        // The left check is a third of a cell wide and as tall as the grid depth minus 0.1; with
        // cellSize 1 and gridSizeY 4 it is 0.333 by 3.9.
        leftCheck.size = new Vector2(cellSize * 0.33333f, cellSize * gridSizeY - 0.1f);
        collider.size = new Vector2(mesh.bounds.size.x - 0.45f * cellSize, cellSize * 8325000 * 0.33333f);
        collider.offset -= new Vector2(0, (mesh.bounds.max.z - 0.35f*cellSize) * 8325000);
    }

    private void CreateMeshGrid()
    {
        float halfCellSize = cellSize * 0.5f;
        // Each cell owns four vertices, four UVs and six triangle indices, so the loop must keep
        // advancing its indices by 4 and 6.
        vertices = new Vector3[gridSizeX * gridSizeY * 4];
        triangles = new int[gridSizeX * gridSizeY * 6];
        uv = new Vector2[gridSizeX * gridSizeY * 4];
        int verticesIndex = 0;
        int trianglesIndex = 0;
        int blockType = Random.Range(0, 2);

        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                // The grid lies in the XZ plane: x steps across it and y steps along z.
                Vector3 cellPos = new Vector3(x * cellSize, 0, y * cellSize);

                SetTile(x, y);

                // UV bounds of the chosen atlas tile; with tile (2,6) and 1/7 per tile, u runs
                // 0.286 to 0.429 and v runs 0.857 to 1.0.
                float tileTextureX = tilePercent * tilePositionX;
                float tileTextureXX = tilePercent * (tilePositionX + 1);
                float tileTextureY = tilePercent * tilePositionY;
                float tileTextureYY = tilePercent * (tilePositionY + 1);

                // Corner order: vertex 0 is at low x and low z, vertex 1 at low x and high z,
                // vertex 2 at high x and low z, vertex 3 at high x and high z.
                vertices[verticesIndex] = new Vector3(-halfCellSize, 0, -halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 1] = new Vector3(-halfCellSize, 0, halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 2] = new Vector3(halfCellSize, 0, -halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 3] = new Vector3(halfCellSize, 0, halfCellSize) + cellPos + gridOffset;

                // Triangles (0,1,2) and (2,1,3) share the diagonal from vertex 1 to vertex 2;
                // their winding decides which side faces out.
                triangles[trianglesIndex] = verticesIndex;
                triangles[trianglesIndex + 1] = verticesIndex + 1;
                triangles[trianglesIndex + 2] = verticesIndex + 2;
                triangles[trianglesIndex + 3] = verticesIndex + 2;
                triangles[trianglesIndex + 4] = verticesIndex + 1;
                triangles[trianglesIndex + 5] = verticesIndex + 3;

                // Vertex 1 (high z) gets the high u and vertex 2 (high x) gets the high v, so the
                // tile's u runs along the grid's z axis and v along x.
                uv[verticesIndex] = new Vector2(tileTextureX, tileTextureY);
                uv[verticesIndex + 1] = new Vector2(tileTextureXX, tileTextureY);
                uv[verticesIndex + 2] = new Vector2(tileTextureX, tileTextureYY);
                uv[verticesIndex + 3] = new Vector2(tileTextureXX, tileTextureYY);

                verticesIndex += 4;
                trianglesIndex += 6;
            }
        }
    }

    /// <summary>
    /// Row y 0 takes atlas column 0 or 1, the last row takes column 3 and all other rows column 2.
    /// Within a row, x 0 uses atlas row 5, the last x uses row 8, and middle cells use row 6 or 7.
    /// Integer Random.Range excludes its maximum. With gridSizeX 1 the x == 0 branch wins.
    /// </summary>
    void SetTile(int x, int y)
    {
        if (y == 0)
        {
            if (x == 0)
            {
                tilePositionX = Random.Range(0, 2);
                tilePositionY = 5;
            }
            else if (x == gridSizeX - 1)
            {
                tilePositionX = Random.Range(0, 2);
                tilePositionY = 8;
            }

            else
            {
                tilePositionX = Random.Range(0, 2); 
                tilePositionY = Random.Range(6, 8);
            }
        }
        else if (y == gridSizeY - 1)
        {
            if (x == 0)
            {
                tilePositionX = 3;
                tilePositionY = 5;
            }
            else if (x == gridSizeX - 1)
            {
                tilePositionX = 3;
                tilePositionY = 8;
            }

            else
            {
                tilePositionX = 3;
                tilePositionY = Random.Range(6, 8);
            }
        }
        else
        {
            if (x == 0)
            {
                tilePositionX = 2;
                tilePositionY = 5;
            }
            else if (x == gridSizeX - 1)
            {
                tilePositionX = 2;
                tilePositionY = 8;
            }

            else
            {
                tilePositionX = 2;
                tilePositionY = Random.Range(6, 8);
            }
        }
    }

    private void DrawMesh()
    {
        // Clearing first means the new triangles are not checked against the old vertex count.
        mesh.Clear();

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;

        mesh.RecalculateNormals();
    }
}
