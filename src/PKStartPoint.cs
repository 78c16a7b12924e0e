using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Places the player and the first wave of opponents on distinct start points. Used points are kept
/// in usedList for later spawns and respawns.
/// </summary>
public class PKStartPoint : SingletonMonoBehaviour<PKStartPoint>
{
    public GameObject playerCreater;
    int enemyCount = 0;

    public GameObject[] enemyList = new GameObject[5];
    public List<GameObject> startList = new List<GameObject>(6);

    List<GameObject> usedList = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();
        // Number of live opponents that Update keeps topping up to.
        enemyCount = enemyList.Length;

        // Reseeded from the clock so each round gets a different layout.
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        int index = UnityEngine.Random.Range(0, startList.Count);
        GameObject p = startList[index];

        playerCreater.transform.position = p.transform.position;
        playerCreater.transform.rotation = p.transform.rotation;
        if (TankController.All.Count > 0)
        {
            TankController.All[0].transform.position = p.transform.position;
            TankController.All[0].transform.rotation = p.transform.rotation;
        }
        // Moving each used point from startList to usedList keeps two tanks from sharing a start
        // point. usedList ends up holding only points that were occupied.
        startList.Remove(p);
        usedList.Add(p);
        p.SetActive(false);
      
        for (int i = 0; i < enemyList.Length; i++)
        {
            // If there are fewer free points than enemy prefabs, the remaining prefabs are not
            // spawned.
            if (startList.Count <= 0)
            {
                break;
            }
            index = UnityEngine.Random.Range(0, startList.Count);
            GameObject point = startList[index];
            Instantiate(enemyList[i], point.transform.position, point.transform.rotation);

            startList.Remove(point);
            usedList.Add(point);
            point.SetActive(false);

        }
    }

    void Start()
    {
    }


    void Update()
    {
        // Adds at most one opponent per frame until the count is back to enemyCount.
        int count = PKTankAI.All.Count;

        if (count < enemyCount)
        {
            CreateNewEnemy();
        }
    }

    void CreateNewEnemy()
    {
        bool found = false;
        GameObject p = null;
        // With every used point within 20 units of the player tank, none appears this frame.
        if (!usedList.Exists(point => Vector3.Distance(point.transform.position, TankController.All[0].transform.position) > 20))
        {
            return;
        }
        while (!found)
        {
            int index = UnityEngine.Random.Range(0, usedList.Count);
            p = usedList[index];
            // A new opponent only appears more than 20 units from the player tank.
            if (Vector3.Distance(p.transform.position, TankController.All[0].transform.position) > 20)
            {
                found = true;
            }
        }
      
        int enemyIndex = UnityEngine.Random.Range(0, enemyList.Length);
        if (p)
        {
            Instantiate(enemyList[enemyIndex], p.transform.position,p.transform.rotation);
        }
        
    }

    /// <summary>
    /// Used for respawns. usedList must be non-empty.
    /// </summary>
    public Transform GetRandomPoint()
    {
        int index = UnityEngine.Random.Range(0, usedList.Count);
        return usedList[index].transform;
    }
}
