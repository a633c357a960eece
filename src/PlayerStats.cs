/*
 * Holds a player's stats, health and mana, and keeps health and mana in sync over Photon.
 * Everything is persisted through SaveSystem into the slot chosen in PlayerInfo. Start waits for
 * PlayerInfo to report updated info, then saves a new character or loads an existing one, fills
 * health and mana, asks every enemy to rebalance, and starts saving and regeneration. Damage flows
 * through ChangeHealth, which triggers death at zero. Revival happens after 30 seconds at the
 * origin, or sooner in place when another player stays close for about three seconds.
 */
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;


[System.Serializable]
public class PlayerStats : MonoBehaviourPunCallbacks,IPunObservable
{
    //basic stats
    public int maxHealth = 100;
    public int maxMana = 100;
    public int strength = 1;
    public int dexterity = 1;
    public int intelligence = 1;
    public int armor = 0;
    public int statPoints = 0;
    public int skillPoints = 0;
    /// <summary>
    /// Replaced with the saved array by Load.
    /// </summary>
    public int[] skillLevels = new int[4];
    public int money = 0;
    public Animator animator;
    PhotonView PV;

    public string nickname;

    //Status
    public int currentHealth;
    public int currentMana;
    public bool IsDead = false;
    public int usedSlot;

    //Bars
    public HealthBar healthbar;
    public ManaBar manabar;



    
    PlayerInfo playerInfo;

    public ParticleSystem blood;

    public bool isGameLoaded;
    public int currentScene;


    //counter of players close enough to revive
    int playerCount = 0;
    /// <summary>
    /// Prevents a second checkToRevive from starting while one is running.
    /// </summary>
    bool beingRessed = false;
    Coroutine respawnTimer;


    Player[] photonPlayers;
    public int playersInRoom;
    public int myNumberInRoom;
    public int playerInGame;


    /// <summary>
    /// The owner writes four values and other clients read them in the same order. Changing one
    /// side without the other misreads the stream.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(stream.IsWriting == true)
        {
            stream.SendNext(currentHealth);
            stream.SendNext(maxHealth);
            stream.SendNext(currentMana);
            stream.SendNext(maxMana);
        }
        else
        {
            currentHealth = (int)stream.ReceiveNext();
            maxHealth = (int)stream.ReceiveNext();
            currentMana = (int)stream.ReceiveNext();
            maxMana = (int)stream.ReceiveNext();
        }
    }

    // Start is called before the first frame update
    IEnumerator Start ()
    {
        StartCoroutine(setAnimator());
        StartCoroutine(StatusRegen(5f));
        PhotonNetwork.AutomaticallySyncScene = true;

        PV = GetComponent<PhotonView>();

        // Retries once a frame until the PlayerInfo object reports updatedInfo. Each pass first
        // asks MenuController to sync, and logs an error rather than throwing if that fails.
        while (true)
        {
            try
            {
                MenuController menu = GameObject.Find("MenuController").GetComponent<MenuController>();
                menu.syncPlayerInfo();
            }
            catch
            {
                Debug.LogError("Error synchronising playerInfo");
            }
            StartCoroutine(ExampleCoroutine());
            playerInfo = GameObject.Find("PlayerInfo").GetComponent<PlayerInfo>();
            if (playerInfo.updatedInfo == true)
            {
                break;
            }
            yield return null;
        }

        // Load uses usedSlot, while Save reads playerInfo.currentSlot on every call.
        usedSlot = playerInfo.currentSlot;

        // A new character writes its defaults first, so the slot has a save file.
        if (playerInfo.creatingNew == true)
        {
                Save();
        }
        else if (PV.IsMine)
        {
                Load();
        }

        // Health and mana always start full, since Load leaves the current values untouched.
        this.currentMana = this.maxMana;
        this.currentHealth = this.maxHealth;

        GameObject[] allMobs = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < allMobs.Length; i++)
        {

            // AllBuffered keeps the call in the room buffer so players who join later also receive
            // it.
            allMobs[i].GetComponent<PhotonView>().RPC("RPC_BalanceStats", RpcTarget.AllBuffered);
        }

        StartCoroutine(DelayedSave());

        if (PV.IsMine)
        {
            // Periodic saving runs only on the owning client.
            StartCoroutine(AutoSave(15f));
        }
    }

    IEnumerator DelayedSave()
    {

        yield return new WaitForSeconds(1f);
        Save();
    }

    IEnumerator setAnimator()
    {
        yield return new WaitForSeconds(2f);
        animator = GetComponentsInChildren<Animator>(true).FirstOrDefault(x => x.gameObject.transform.parent != this.transform.parent);
    }

    IEnumerator AutoSave(float seconds = 15f)
    {
        while (true)
        {
            yield return new WaitForSeconds(seconds);
            this.Save();
        }
    }

    IEnumerator StatusRegen(float seconds = 10f)
    {
        // The loop ends when the player dies. Both respawn paths start a new one.
        while (IsDead == false)
        {
            yield return new WaitForSeconds(seconds);
            // Each tick restores 1% of the maximum, rounded down. A maximum of 250 gives 2; a
            // maximum below 100 gives nothing.
            this.ChangeHealth(maxHealth / 100);
            this.ChangeMana(maxMana / 100);
        }
    }

    void OnApplicationQuit()
    {
        if (PV.IsMine)
        {
            this.Save();
        }

    }

    public void Save()
    {
        // Only the owner's character belongs in this client's save slot.
        if (!PV.IsMine)
            return;
        // The avatar's characterValue is saved alongside the stats and the leveling data.
        int characterClass = gameObject.GetComponent<AvatarSetup>().characterValue;
        SaveSystem.SavePlayer(this, gameObject.GetComponent<PlayerLeveling>(), System.Convert.ToString(playerInfo.currentSlot), characterClass);
        print("saved");
    }

    public void Load()
    {
        PlayerData data = SaveSystem.LoadPlayer(System.Convert.ToString(usedSlot));

        PlayerLeveling playerLeveling = gameObject.GetComponent<PlayerLeveling>();
        AvatarSetup avatarSetup = gameObject.GetComponent<AvatarSetup>();

        maxHealth = data.maxHealth;
        maxMana = data.maxMana;

        statPoints = data.statPoints;

        strength = data.str;
        dexterity = data.dex;
        intelligence = data.intelligence;

        money = data.money;
        skillPoints = data.skillPoints;
        skillLevels = data.skillLevels;

        playerLeveling.playerLevel = data.level;
        playerLeveling.requiredExperience = data.reqExp;
        playerLeveling.currentExperience = data.exp;
    }


    // Update is called once per frame
    void Update()
    {
    }

    public void ReceiveDamage(int amount)
    {
            // Armor absorbs amount / (100 - armor) using integer division. With 0 armor, 10 damage
            // absorbs 10/100 = 0, so all 10 lands. With 95 armor, 10/5 = 2 is absorbed and 8
            // lands.
            int realAmount = amount - (amount / (100 - armor));
        if (realAmount > 0)
        {
            ChangeHealth(-realAmount);
        }
    }

    /// <summary>
    /// Clamps health into 0..maxHealth. Any result below 1 becomes 0 and calls Die once. For
    /// example, 5 health taking -5 dies.
    /// </summary>
    public void ChangeHealth(int amount)
    {
        if (currentHealth + amount > maxHealth)
        {
            currentHealth = maxHealth;
        }
        else if (currentHealth + amount < 1)
        {
            currentHealth = 0;

            if (IsDead == false)
            {
                Die();
            }

        }
        else
        {
            currentHealth += amount;
        }

    }

    public void ChangeMana(int amount)
    {
        
        if (currentMana + amount > maxMana)
        {
            currentMana = maxMana;
        }
        else if (currentMana + amount < 1)
        {
            // Mana below 1 clamps to 0, but running out of mana has no other effect.
            currentMana = 0;
        }
        else
        {
            currentMana += amount;
        }
    }

    public void Restore(int percentage)
    {
        // Multiplies before dividing, so 50 percent of 155 gives 77.
        currentHealth = maxHealth * percentage / 100;
        currentMana = maxMana * percentage / 100;
    }

    private void Die()
    {
        IsDead = true;
        if (IsDead == true)
        {
            animator.SetBool("death", true);
        }

        // Starts the teammate check and the 30-second respawn timer together.
        StartCoroutine(reviveByTeammateCorutine());
        respawnTimer = StartCoroutine(reviveCorutine());
    }

    private IEnumerator reviveByTeammateCorutine()
    {
        while (IsDead == true)
        {
            yield return new WaitForSeconds(1f);
            // Uses a circle of radius 1. More than one Player-tagged collider inside is treated as
            // a teammate being present.
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(gameObject.transform.localPosition, 1f);
            playerCount = 0;
            foreach (var hitCollider in hitColliders)
            {
                if (hitCollider.gameObject.tag == "Player")
                {
                    playerCount++;
                    if (playerCount > 1)
                    {
                        print("Revied" + hitCollider.gameObject.transform.name);
                        hitCollider.gameObject.GetComponent<PlayerStats>().IsDead = false;
                        if (beingRessed == false)
                        {
                            StartCoroutine(checkToRevive());
                            beingRessed = true;
                        }
                    }
                }
            }
        }
    }
    private IEnumerator checkToRevive()
    {
        // Makes 30 checks 0.1 s apart, about three seconds in total. The revive is cancelled if
        // playerCount, refreshed each second above, drops to 1 or less.
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.1f);
            if (playerCount <= 1)
            {
                beingRessed = false;
                yield break;
            }
        }


        RespawnByTeammate();
        beingRessed = false;
    }


    private IEnumerator reviveCorutine()
    {
        yield return new WaitForSeconds(30f);
        Respawn();
    }

    private void RespawnByTeammate()
    {
        StopCoroutine(respawnTimer);
        IsDead = false;
        animator.SetBool("death", false);
        this.transform.position = this.transform.position;
        // Both revive paths return the player at half health and half mana.
        currentHealth = maxHealth / 2;
        currentMana = maxMana / 2;
        StartCoroutine(StatusRegen(5f));
    }

    private void Respawn()
    {
        IsDead = false;
        animator.SetBool("death", false);
        // The timed respawn moves the player to the origin, whereas a teammate revive leaves them
        // where they fell.
        this.transform.position = new Vector3(0,0,0);
        currentHealth = maxHealth / 2;
        currentMana = maxMana / 2;
        StartCoroutine(StatusRegen(5f));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "EnemyWeapon")
        {
            // Each enemy weapon hit passes a fixed 10 into the armor formula.
            ReceiveDamage(10);
            CreateBlood();
        }
    }


















    IEnumerator ExampleCoroutine()
    {
        Debug.Log("Started Coroutine at timestamp : " + Time.time);

        yield return new WaitForSeconds(1);

        Debug.Log("Finished Coroutine at timestamp : " + Time.time);
    }

    private void CreateBlood()
    {
        blood.Play();
    }

}
