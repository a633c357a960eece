/*
 * Spawns the local player's networked avatar at a random spawn point from GameSetup.GS.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using System.IO;

public class PhotonPlayer : MonoBehaviour
{

    private PhotonView PV;
    public GameObject myAvatar;

    void Start()
    {
        PV = GetComponent<PhotonView>();

        // Integer Range excludes its upper bound, so Nr is always a valid index. GS must be set
        // before Start.
        int Nr = Random.Range(0, GameSetup.GS.spawnPoints.Length);

        if (PV.IsMine)
        {
            myAvatar = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PlayerAvatar"), GameSetup.GS.spawnPoints[Nr].position, GameSetup.GS.spawnPoints[Nr].rotation);
            
        }
        
    }


    // Update is called once per frame
    void Update()
    {

    }


}
