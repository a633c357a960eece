/*
 * On the owning client only, spawns the chosen hero model as a networked object under this avatar
 * and keeps its animator.
 */
using Photon.Pun;
using UnityEngine;
using System.IO;
public class AvatarSetup : MonoBehaviour
{
    private PhotonView PV;
    public int characterValue;
    public GameObject myCharacter;
    public Animator animator;

    /// <summary>
    /// Index 0 is Knight, 1 is Archer and 2 is Mage, so the selected value must be 0 to 2.
    /// </summary>
    string[] characterNames = { "Knight", "Archer", "Mage" };

    void Start()
    {
        PV = GetComponent<PhotonView>();
        if (PV.IsMine)
        {
            AddCharacter(PlayerInfo.PI.mySelectedCharacter);
        }
    }

    void AddCharacter(int whichCharacter)
    {
        characterValue = whichCharacter; //Set Raw int Value
        //Character Model
        myCharacter = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", characterNames[whichCharacter]), transform.position, transform.rotation);
        myCharacter.transform.parent = this.transform;
        animator = myCharacter.GetComponent<Animator>();
    }
}
