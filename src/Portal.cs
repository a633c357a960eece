/*
 * Every 0.8 seconds, counts Player-tagged colliders within radius of the portal. When that count
 * equals the room's player count, it plays a sound and half a second later asks PhotonRoom to load
 * the map chosen by nextMapID.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour
{
    /// <summary>
    /// 1 leads to GoToMultiplayer and 2 to GoToMap1. 0 and any other value do nothing.
    /// </summary>
    public int nextMapID = 0;

    public float radius = 0.5f;

    public AudioSource tpSound;

    private void Start()
    {
        StartCoroutine(StartCheckingForPlayers(0.8f));
    }

    void ChangeToMap1()
    {
        GameObject.Find("RoomController").GetComponent<PhotonRoom>().GoToMap1();
    }
    void ChangeToStartLocation()
    {
        GameObject.Find("RoomController").GetComponent<PhotonRoom>().GoToMultiplayer();
    }

    private void CheckForPlayersInPortal()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(gameObject.transform.position,radius);
        int playerCount = 0;
        foreach (var hitCollider in hitColliders)
        {
            if(hitCollider.gameObject.tag == "Player")
            {
                print(hitCollider.gameObject.transform.name);
                playerCount++;
            }
        }

        // The whole room must stand inside the circle. While they remain there, every check starts
        // another delayed teleport.
        if(playerCount == PhotonNetwork.CurrentRoom.PlayerCount)
        {
            tpSound.Play();
            StartCoroutine(DelayedTeleport(0.5f));
        }
    }
    IEnumerator DelayedTeleport(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (nextMapID == 0)
        {
        }
        else if (nextMapID == 1)
        {
            ChangeToStartLocation();
        }
        else if (nextMapID == 2)
        {
            ChangeToMap1();
        }
    }

    IEnumerator StartCheckingForPlayers(float seconds)
    {
        while (true)
        {
            CheckForPlayersInPortal();
            yield return new WaitForSeconds(seconds);
        }
    }

}
