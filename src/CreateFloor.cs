/*
 * Builds a floor by cloning this tile object into a grid of duplicates.x by duplicates.y copies
 * under this object's parent, then destroys the original. Cells listed in water are sunk one tile
 * width, get a water prefab at the old height, and get cloned wall tiles on each side that borders
 * a dry cell inside the grid. DisplaceVertices then bends every tile and wall in world space.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateFloor : MonoBehaviour
{
    /// <summary>
    /// Grid size: x counts columns and y counts rows along z; both are cut to int, so 5.7 gives 5.
    /// </summary>
    public Vector2 duplicates;

    /// <summary>
    /// Cells (column, row) to flood; each must lie inside duplicates or Start throws, and repeats
    /// are harmless.
    /// </summary>
    public Vector2[] water;

    public bool[,] hasWater;
    public Transform waterPrefab;

    public CreateFloor()
    {
        duplicates = new Vector2(5f, 10f);
    }

    public virtual void Start()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        // Tile footprint comes from the mesh's local bounds, so transform scale is ignored;
        // extents of 5 give 10 by 10.
        Vector2 tileSize = new Vector2(meshFilter.mesh.bounds.extents.x * 2f, meshFilter.mesh.bounds.extents.z * 2f);
        hasWater = new bool[(int)duplicates.x, (int)duplicates.y];
        for (int i = 0; i < water.Length; i++)
        {
            hasWater[(int)water[i].x, (int)water[i].y] = true;
        }

        for (int z = 0; z < duplicates.y; z++)
        {
            for (int x = 0; x < duplicates.x; x++)
            {
                // Tiles are placed from the world origin, not this object's position: with 5
                // columns of width 10, x runs -25, -15, ..., 15.
                GameObject tile = Instantiate(gameObject, new Vector3(x * tileSize.x - duplicates.x * 0.5f * tileSize.x, 0f, z * tileSize.y - duplicates.y * 0.5f * tileSize.y), Quaternion.identity);
                // Clones copy this component, so it is removed from them at once, before the walls
                // below are cloned from the tile, to stop each tile and wall spawning its own grid.
                DestroyImmediate(tile.GetComponent<CreateFloor>());
                tile.transform.parent = transform.parent;
                if (hasWater[x, z])
                {
                    // Water goes at the tile's unsunk height, then the tile drops by tileSize.x,
                    // the same height each wall spans.
                    Instantiate(waterPrefab, tile.transform.position, tile.transform.rotation).parent = transform.parent;
                    float y = tile.transform.position.y - tileSize.x;
                    Vector3 position = tile.transform.position;
                    position.y = y;
                    tile.transform.position = position;
                    // Index checks come first so grid edges get no wall; a wall is made only where
                    // the neighbour is dry.
                    if (z < duplicates.y - 1f && !hasWater[x, z + 1])
                    {
                        GameObject frontWall = Instantiate(tile, tile.transform.position, tile.transform.rotation);
                        frontWall.transform.Rotate(-90f, 0f, 0f);
                        // The clone is stood upright and moved up and out by half a tile, so it
                        // covers the cell edge between the sunk floor and the old level.
                        frontWall.transform.position = frontWall.transform.position + new Vector3(0f, tileSize.x * 0.5f, tileSize.x * 0.5f);
                        DisplaceVertices(frontWall);
                        frontWall.transform.parent = transform.parent;
                    }

                    if (z > 0 && !hasWater[x, z - 1])
                    {
                        GameObject backWall = Instantiate(tile, tile.transform.position, tile.transform.rotation);
                        backWall.transform.Rotate(90f, 0f, 0f);
                        backWall.transform.position = backWall.transform.position + new Vector3(0f, tileSize.x * 0.5f, -tileSize.x * 0.5f);
                        DisplaceVertices(backWall);
                        backWall.transform.parent = transform.parent;
                    }

                    if (x > 0 && !hasWater[x - 1, z])
                    {
                        GameObject leftWall = Instantiate(tile, tile.transform.position, tile.transform.rotation);
                        leftWall.transform.Rotate(90f, 90f, 0f);
                        leftWall.transform.position = leftWall.transform.position + new Vector3(-tileSize.x * 0.5f, tileSize.x * 0.5f, 0f);
                        DisplaceVertices(leftWall);
                        leftWall.transform.parent = transform.parent;
                    }

                    if (x < duplicates.x - 1f && !hasWater[x + 1, z])
                    {
                        GameObject rightWall = Instantiate(tile, tile.transform.position, tile.transform.rotation);
                        rightWall.transform.Rotate(90f, -90f, 0f);
                        rightWall.transform.position = rightWall.transform.position + new Vector3(tileSize.x * 0.5f, tileSize.x * 0.5f, 0f);
                        DisplaceVertices(rightWall);
                        rightWall.transform.parent = transform.parent;
                    }
                }

                // Displacement uses the tile's final, possibly sunk, world position and runs after
                // its walls are cloned.
                DisplaceVertices(tile);
            }
        }

        // Only the original goes; the clones stay because this component was stripped from them.
        Destroy(gameObject);
    }

    /// <summary>
    /// Moves each vertex to world space, raises it by a sum of cosines of world x and z, and maps
    /// it back, so pieces meeting at one world point get the same height and seams close. The plane
    /// needs a MeshCollider, which receives the bent mesh.
    /// </summary>
    public virtual void DisplaceVertices(GameObject plane)
    {
        MeshFilter meshFilter = (MeshFilter)plane.GetComponent(typeof(MeshFilter));
        Vector3[] vertices = meshFilter.mesh.vertices;
        Matrix4x4 localToWorldMatrix = plane.transform.localToWorldMatrix;
        Matrix4x4 worldToLocalMatrix = plane.transform.worldToLocalMatrix;
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 point = localToWorldMatrix.MultiplyPoint3x4(vertices[i]);
            // At the world origin every cosine is 1, so the offset is 0.2 + 0.2 + 0.3 + 0.3 - 0.5
            // = 0.5.
            point.y += Mathf.Cos(point.x * 0.04f) * 0.2f;
            point.y += Mathf.Cos(point.x * 0.02f) * 0.2f;
            point.y += Mathf.Cos(point.z * 0.02f) * 0.3f;
            point.y += Mathf.Cos(point.z * 0.03f) * 0.3f;
            point.y -= Mathf.Cos(point.z * 0.001f) * 0.5f;
            vertices[i] = worldToLocalMatrix.MultiplyPoint3x4(point);
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.RecalculateNormals();
        meshFilter.mesh.RecalculateBounds();
        plane.GetComponent<MeshCollider>().sharedMesh = meshFilter.mesh;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
