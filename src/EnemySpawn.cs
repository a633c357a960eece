/*
 * Spawns a set number of skeletons, slimes and mages at this object's position as Photon room
 * objects. A coroutine waits until players exist, averages their levels and raises every spawned
 * enemy's level by that average.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using Photon.Pun;




public class EnemySpawn : MonoBehaviour
{
    public int amountOfSkeletons = 0;
    public int amountOfSlimes = 0;
    public int amountOfMages = 0;
    int playerCount = 0;
    int sumOfLvls = 0;
    int avgLvl = 0;

    GameObject[] players;
    // Use this for initialization
    void Start()
    {
        // Room objects are the master client's to create.
        if (PhotonNetwork.IsMasterClient) StartCoroutine(Balance());
    }


    private IEnumerator Balance()
    {
        // The loop polls once a second and keeps waiting while no Player-tagged object is found.
        while (playerCount == 0)
        {
            yield return new WaitForSeconds(1);
            players = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject player in players)
            {
                playerCount++;
                sumOfLvls += player.GetComponent<PlayerLeveling>().playerLevel;
            }
        }

        // Integer division truncates, so levels 3 and 4 give 7 / 2 = 3.
        avgLvl = sumOfLvls / playerCount;
        for (int i = 0; i < amountOfSkeletons; i++)
        {
            var enemy = PhotonNetwork.InstantiateRoomObject(Path.Combine("PhotonPrefabs", "Enemies", "Skeleton"), gameObject.transform.position, Quaternion.identity);
            // ChangeLevel adds to the prefab's level instead of setting it, so a level 1 skeleton
            // with average 3 becomes level 4.
            enemy.GetComponent<EnemyStats>().ChangeLevel(avgLvl);
        }
        for (int i = 0; i < amountOfSlimes; i++)
        {
            var enemy = PhotonNetwork.InstantiateRoomObject(Path.Combine("PhotonPrefabs", "Enemies", "Slime"), gameObject.transform.position, Quaternion.identity);
            enemy.GetComponent<EnemyStats>().ChangeLevel(avgLvl);
        }
        for (int i = 0; i < amountOfMages; i++)
        {
            var enemy = PhotonNetwork.InstantiateRoomObject(Path.Combine("PhotonPrefabs", "Enemies", "AngryMage"), gameObject.transform.position, Quaternion.identity);
            enemy.GetComponent<EnemyStats>().ChangeLevel(avgLvl);
        }


    }

}
