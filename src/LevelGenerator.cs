/*
 * Builds one level block's ground as a grid of quads textured from a tile atlas, then adds box
 * colliders sized from the finished mesh. Unlike the ground strip, the block stays where it is
 * placed. Start must run CreateMeshGrid, DrawMesh and SetCollider in that order, because the
 * colliders read the mesh bounds. CreateMeshGrid rolls one blockType per block and passes it to
 * every SetTile call, so all interior cells of a block share one tile family. ObjectPooler reads
 * the mesh bounds to space blocks and coins.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{

    public Mesh mesh;
    Vector3[] vertices;
    int[] triangles;
    Vector2[] uv;

    public float cellSize;
    public Vector3 gridOffset;
    public int gridSizeX;
    public int gridSizeY;
    /// <summary>
    /// Number of tiles per atlas side; the UV width of one tile is its reciprocal.
    /// </summary>
    public float blockPixelSize = 7;
    public float tilePositionX;
    public float tilePositionY;
    float tilePercent;

    void Awake()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        tilePercent = 1f / blockPixelSize;
    }


    private void Start()
    {
        CreateMeshGrid();
        DrawMesh();
        SetCollider();
    }

    private void Update()
    {
    
    }

    void SetCollider()
    {
        BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
        // Needs a first child; the check collider is added to it and the child is turned 90
        // degrees about x.
        BoxCollider2D leftCheck = transform.GetChild(0).gameObject.AddComponent<BoxCollider2D>();
        transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

        // With cellSize 1 and gridSizeY 4 the check box is 0.333 wide and 3.9 tall.
        leftCheck.size = new Vector2(cellSize * 0.33333f, cellSize * gridSizeY - 0.1f);
        collider.size = new Vector2(mesh.bounds.size.x - 0.45f * cellSize, cellSize * 8325000 * 0.33333f);
        collider.offset -= new Vector2(0, (mesh.bounds.max.z - 0.35f*cellSize) * 8325000);
    }

    private void CreateMeshGrid()
    {
        float halfCellSize = cellSize * 0.5f;
        vertices = new Vector3[gridSizeX * gridSizeY * 4];
        triangles = new int[gridSizeX * gridSizeY * 6];
        uv = new Vector2[gridSizeX * gridSizeY * 4];
        int verticesIndex = 0;
        int trianglesIndex = 0;
        // Rolled once per block, giving 0 or 1 because the integer maximum is excluded.
        int blockType = Random.Range(0, 2);

        for (int x = 0; x < gridSizeX; x++)
        {
            for (int y = 0; y < gridSizeY; y++)
            {
                Vector3 cellPos = new Vector3(x * cellSize, 0, y * cellSize);

                // SetTile writes its choice into tilePositionX and tilePositionY, which the lines
                // below read.
                SetTile(x, y, blockType);

                // Tile (4,2) at 1/7 per tile gives u from 0.571 to 0.714 and v from 0.286 to
                // 0.429.
                float tileTextureX = tilePercent * tilePositionX;
                float tileTextureXX = tilePercent * (tilePositionX + 1);
                float tileTextureY = tilePercent * tilePositionY;
                float tileTextureYY = tilePercent * (tilePositionY + 1);

                // Corner order: low x and low z, low x and high z, high x and low z, high x and
                // high z; the triangles and UVs below rely on it.
                vertices[verticesIndex] = new Vector3(-halfCellSize, 0, -halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 1] = new Vector3(-halfCellSize, 0, halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 2] = new Vector3(halfCellSize, 0, -halfCellSize) + cellPos + gridOffset;
                vertices[verticesIndex + 3] = new Vector3(halfCellSize, 0, halfCellSize) + cellPos + gridOffset;

                triangles[trianglesIndex] = verticesIndex;
                triangles[trianglesIndex + 1] = verticesIndex + 1;
                triangles[trianglesIndex + 2] = verticesIndex + 2;
                triangles[trianglesIndex + 3] = verticesIndex + 2;
                triangles[trianglesIndex + 4] = verticesIndex + 1;
                triangles[trianglesIndex + 5] = verticesIndex + 3;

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
    /// Edge cells always use fixed columns and rows; only interior cells depend on blockType.
    /// </summary>
    void SetTile(int x, int y, int blockType)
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

            else if (blockType == 0)
            {
                // Range(1, 6) returns 1 to 5 evenly. Cases 1 to 3 give the base tile, column 2 row
                // 6 or 7, 60% of the time. Columns 4 and 5 each get 20%, with a row from 0 to 3.
                switch (Random.Range(1, 6))
                {
                    case 1:
                        tilePositionX = 2;
                        tilePositionY = Random.Range(6, 8);
                        break;
                    case 2:
                        tilePositionX = 2;
                        tilePositionY = Random.Range(6, 8);
                        break;
                    case 3:
                        tilePositionX = 2;
                        tilePositionY = Random.Range(6, 8);
                        break;
                    case 4:
                        tilePositionX = 4;
                        tilePositionY = Random.Range(0, 4);
                        break;
                    case 5:
                        tilePositionX = 5;
                        tilePositionY = Random.Range(0, 4);
                        break;
                }
            }
            else
            {
                // Type 1 uses the same odds, but its base tile is column 1 with row 2 or 3. A roll
                // of 4 gives column 4 and a row from 0 to 3.
                switch (Random.Range(1, 6))
                {
                    case 1:
                        tilePositionX = 1;
                        tilePositionY = Random.Range(2, 4);
                        break;
                    case 2:
                        tilePositionX = 1;
                        tilePositionY = Random.Range(2, 4);
                        break;
                    case 3:
                        tilePositionX = 1;
                        tilePositionY = Random.Range(2, 4);
                        break;
                    case 4:
                        tilePositionX = 4;
                        tilePositionY = Random.Range(0, 4);
                        break;
                    case 5:
                        tilePositionX = 5;
                        tilePositionY = Random.Range(0, 4);
                        break;
                }
            }
        }
    }

    private void DrawMesh()
    {
        mesh.Clear();

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;

        mesh.RecalculateNormals();
    }
}
