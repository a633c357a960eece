/*
 * Lets a player pick up an item lying in the world. The local player's avatar entering the
 * trigger marks the item in range and finds the bag panel. Pressing E then adds a copy of the item,
 * counts it for the quest log's collect objectives, and a buffered RPC destroys the pickup on every
 * client.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class ItemPickup : MonoBehaviour
{
    [SerializeField]
    private Item item;

    [SerializeField]
    private Inventory inventory;

    bool isInRange;
    bool isEmpty;


    PhotonView PV;
    void Start()
    {
        PV = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        // A full bag leaves the item where it is. isEmpty blocks a second pickup in the frames
        // before the network destroy arrives, and AllBuffered also removes the pickup for clients
        // who join later.
        if (isInRange && Input.GetKeyDown(KeyCode.E))
        {
            if (!isEmpty && !inventory.IsFull())
            {
                inventory.AddItem(Instantiate(item));
                QuestLog.MyInstance.UpdateObjectives(item.ItemName);
                isEmpty = true;
                //destroy in each script
                GetComponent<PhotonView>().RPC("destroy", RpcTarget.AllBuffered);
            }
        }
    }
    [PunRPC]
    public void destroy()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player" || !collision.gameObject.GetComponent<PhotonView>().IsMine) return;
        isInRange = true;
        inventory = GameObject.Find("InventoryPanel").GetComponent<Inventory>();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player" || !collision.gameObject.GetComponent<PhotonView>().IsMine) return;
        isInRange = false;
    }
}
