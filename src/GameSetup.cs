/*
 * Exposes the first enabled instance and its spawn points through a static field.
 */
using Photon.Pun;
using UnityEngine;

public class GameSetup : MonoBehaviour
{
    public static GameSetup GS;
    public Transform[] spawnPoints;


    private void OnEnable()
    {
        if (GS == null)
        {
            GS = this;
        }
    }
}
