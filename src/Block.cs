/*
 * Track segment that, on start, moves its end marker to the mesh width and spawns a random zombie
 * prefab from the pooler at each child of a "Zombies" child. After Deactivate, it checks once a
 * second whether its collider has left the main camera's view. Once it has, the block hides
 * itself, asks the pooler to activate a block and stops checking.
 */
using System.Collections.Generic;
using UnityEngine;

public class Block : MonoBehaviour
{
    ObjectPooler pooler;
    public Transform blockEnd;
    public List<GameObject> zombiesList;
    public List<GameObject> ListOfObjects;


    void Start()
    {
        pooler = GameObject.Find("MapManager").GetComponent<ObjectPooler>();
        SetEnd();
        SetZombies();
    }

    void SetZombies()
    {
        if (transform.Find("Zombies") != null)
        {
            foreach (Transform child in transform.Find("Zombies"))
            {
                // Integer Random.Range excludes the upper bound, so any index from 0 to Count-1
                // can be picked.
                GameObject zombie = Instantiate(pooler.ZombiePrefabs[Random.Range(0, pooler.ZombiePrefabs.Count)], child);
                zombie.transform.localPosition = Vector3.zero;
                // Each zombie is placed at its spawn point with a fixed 90-degree x rotation.
                zombie.transform.localEulerAngles = new Vector3(90, 0, 0);
                zombiesList.Add(zombie);
            }
        }

    }

    void Update()
    {

    }

    public void Deactivate()
    {
        InvokeRepeating("isVisible",1,1);

    }

    void isVisible()
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);

        if (!GeometryUtility.TestPlanesAABB(planes, GetComponent<Collider2D>().bounds))
        {
            gameObject.SetActive(false);
            pooler.ActivateBlock();
            CancelInvoke("isVisible");
        }
    }

    void SetEnd()
    {
        // Places the end marker at the mesh's local width along x.
        blockEnd.localPosition = new Vector3(GetComponent<MeshFilter>().mesh.bounds.size.x, 0);
    }


}
