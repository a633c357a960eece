/*
 * Holds an enemy's level, health, mana and rewards, and syncs health and mana over Photon. Trigger
 * contacts pick a damage value from the hitting object's name and ChangeHealth applies it. A drop
 * below 1 calls Die once, which grants experience, spawns rolled drops and tells all clients to
 * destroy the enemy. After each hit a 0.2 second timer ignores further hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Photon.Pun;

[System.Serializable]
public class EnemyStats : MonoBehaviour, IPunObservable
{
    public int level = 1;
    public int maxHealth = 100;
    public int currentHealth = 100;
    public int maxMana = 100;
    public int currentMana = 100;
    public int givenExperience = 10;
    /// <summary>
    /// dropChance is read at the same index as dropItem, so it needs at least as many entries.
    /// </summary>
    public GameObject[] dropItem;
    [SerializeField]
    int[] dropChance;
    public AudioSource gotHitSound;

    /// <summary>
    /// While true, every trigger contact is ignored.
    /// </summary>
    private bool justHit = false;
    public bool IsDead = false;



    /// <summary>
    /// Fields are read in the same order they are written, so both sides must change together.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting) 	// We own this player: send the others our data
        {
            stream.SendNext(currentHealth);
            stream.SendNext(maxHealth);
            stream.SendNext(currentMana);
            stream.SendNext(maxMana);

        }
        else // Network player, receive data
        {
            this.currentHealth = (int)stream.ReceiveNext();
            this.maxHealth = (int)stream.ReceiveNext();
            this.currentMana = (int)stream.ReceiveNext();
            this.maxMana = (int)stream.ReceiveNext();
        }
    }
    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds to the current values and then refills health and mana. Amount 3 on a fresh enemy gives
    /// level 4, 160 health and mana, and 25 experience.
    /// </summary>
    public void ChangeLevel(int Amount)
    {
        level += Amount;
        maxHealth += Amount * 20;
        maxMana += Amount * 20;
        givenExperience += Amount * 5;
        currentHealth = maxHealth;
        currentMana = maxMana;
    }

    public void ChangeHealth(int amount)
    {
        // Healing past the maximum clamps to maxHealth.
        if ((currentHealth + amount) > maxHealth)
        {
            currentHealth = maxHealth;
        }
        else if ((currentHealth + amount) < 1)
        {
            // The fatal amount is still applied, so health can go below zero. IsDead makes sure
            // Die runs only once.
            currentHealth += amount;
            if (!IsDead) { Die(); }
            IsDead = true;
        }
        else
        {
            currentHealth += amount;
        }

    }
    private void Die()
    {
        IsDead = true;
        GiveExp();
        for (int i = 0; i < dropItem.Length; i++)
        {
            // Integer Range gives 0 to 99, and the roll passes when it is at most the chance, so a
            // chance of 25 passes on rolls 0 to 25.
            int roll = UnityEngine.Random.Range(0, 100);
            if (roll <= dropChance[i] && PhotonNetwork.IsMasterClient)
            {
                // Drops are spawned by prefab name from the Items resources folder, by the master
                // client alone, since every client's trigger calls Die.
                PhotonNetwork.Instantiate(Path.Combine("Items", dropItem[i].name), gameObject.transform.position, gameObject.transform.rotation);
            }
        }
        // The four-second delayed destroy in RPC_DestroyThisObject runs on every client.
        GetComponent<PhotonView>().RPC("RPC_DestroyThisObject", RpcTarget.All);
    }

    [PunRPC]
    public void RPC_DestroyThisObject()
    {
        Destroy(gameObject, 4);
    }



    void GiveExp()
    {

        // Every Player-tagged object gets the full experience amount, not a share.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            player.GetComponent<PlayerLeveling>().GainExperience(givenExperience);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

            // && binds tighter than ||, so either tag counts only while justHit is false.
            if (collision.gameObject.tag == "PlayerWeapon" && justHit == false || collision.gameObject.tag == "Bullet" && justHit == false)
            {
                

                gotHitSound.Play();
                // The damage source is chosen by object name, and spawned copies carry the
                // "(Clone)" suffix.
                if (collision.gameObject.name == "Sword")
                {
                    // dmg formula
                    int damage = collision.gameObject.GetComponent<Sword>().CalculateDamage();
                    ChangeHealth(-damage);
                    Debug.Log("hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));
                }
                else if (collision.gameObject.name == "HeavySlash")
                {
                    int damage = collision.gameObject.GetComponent<HeavySlash>().CalculateDamage();
                    ChangeHealth(-damage);
                    Debug.Log("Heavy Slash hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));
                }
                else if (collision.gameObject.name == "Arrow(Clone)")
                {
                    if (collision.gameObject.GetComponent<SpriteRenderer>().sprite.name == "Skill1_Archer")
                    {
                        // The archer skill arrow is recognised by its sprite and deals 20 more
                        // than its base damage.
                        int damage = collision.gameObject.GetComponent<Bullet>().damage + 20;
                        ChangeHealth(-damage);
                        Debug.Log("Magic Arrow hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));
                        // Penetration counts the remaining pass-throughs: at 0 the arrow is
                        // destroyed, and at 2 it drops to 1 and flies on.
                        if (collision.gameObject.GetComponent<Bullet>().penetration < 1)
                        {
                            PhotonNetwork.Destroy(collision.gameObject);
                        }
                        else
                        {
                            collision.gameObject.GetComponent<Bullet>().penetration--;

                        }


                    }
                    else
                    {
                        int damage = collision.gameObject.GetComponent<Bullet>().damage;
                        ChangeHealth(-damage);
                        Debug.Log("arrow hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));
                        // A plain arrow sticks: its collider is off, it is parented to the enemy
                        // and its Rigidbody2D is removed, so it moves with the enemy until it is
                        // removed a second later.
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.transform.parent = this.transform;
                        Destroy(collision.gameObject.GetComponent<Rigidbody2D>());


                        StartCoroutine(DelayedDestroy(1f, collision.gameObject));
                    }

                }
                else if (collision.gameObject.name.Contains("Ball"))
                {
                    int damage = collision.gameObject.GetComponent<Bullet>().damage;
                    ChangeHealth(-damage);
                    Debug.Log("arrow hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));

                    Animator anim = collision.gameObject.GetComponent<Animator>();
                    // BulletValue counts the remaining hits: a value of 1 destroys the ball, while
                    // 3 becomes 2.
                    if (anim.GetInteger("BulletValue") - 1 < 1)
                    {
                        PhotonNetwork.Destroy(collision.gameObject);
                    }
                    else
                    {
                        anim.SetInteger("BulletValue", anim.GetInteger("BulletValue") - 1);
                    }
                }
                else if (collision.gameObject.name == "DimensionalSwing(Clone)")
                {
                    int damage = collision.gameObject.GetComponent<DimensionalSwing>().CalculateDamage();
                    ChangeHealth(-damage);
                    Debug.Log("Dimensional hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));

                }
                else if (collision.gameObject.name == "ArrowRain(Clone)")
                {
                    int damage = collision.gameObject.GetComponent<ArrowRain>().CalculateDamage();
                    ChangeHealth(-damage);
                    Debug.Log("Arrow rain hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));

                }
                else if (collision.gameObject.name == "Fireball(Clone)")
                {
                collision.gameObject.GetComponent<Fireball>().explodeFireball();
                    int damage = 5;
                    ChangeHealth(-damage);
                    Debug.Log("Fireball hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));

                }
                else if (collision.gameObject.name == "BlackHole(Clone)")
                {
                    int damage = 5;
                    ChangeHealth(-damage);
                    Debug.Log("BlackHole hit: " + Convert.ToString(collision.gameObject.name) + "dmg: " + Convert.ToString(damage));

                }

            // funkcja by pocisk nie zadawal obrazen w dwoch ramkach obrazem
            if (currentHealth > 0 && justHit == false)
                    StartCoroutine(HitTimer());


            }

    }



    /// <summary>
    /// Started after a hit only while health stays above zero.
    /// </summary>
    private IEnumerator HitTimer()
    {
        justHit = true;
        yield return new WaitForSeconds(.2f);
        justHit = false;
    }

    private IEnumerator DelayedDestroy(float seconds, GameObject objectToDestroy)
    {
        yield return new WaitForSeconds(seconds);
        PhotonNetwork.Destroy(objectToDestroy);
    }

    /// <summary>
    /// Recomputes level, maximum health and maximum mana from objects named "PlayerAvatar(Clone)",
    /// keeping the same fraction of health and mana.
    /// </summary>
    [PunRPC]
    public void RPC_BalanceStats()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        int sumOfLvls = 4;
        int playerCount = 0;
        float tempHP;
        float tempMP;
        for (int i = 0; i < players.Length; i++)
        {
            if(players[i].gameObject.name == "PlayerAvatar(Clone)")
            {
                sumOfLvls += players[i].GetComponent<PlayerLeveling>().playerLevel;
                playerCount++;
            }
        }
        level = sumOfLvls / playerCount;

        // The fractions are taken before the maxima change. At 50 of 100 health with two level 1
        // players, sumOfLvls is 6, maxHealth becomes 190 and currentHealth becomes 95.
        tempHP = (float)currentHealth / maxHealth;
        tempMP = (float)currentMana / maxMana;

        maxHealth = sumOfLvls * 15 + 100;
        maxMana = sumOfLvls * 15 + 100;

        currentMana = (int)(tempMP * maxMana);
        currentHealth = (int)(tempHP * maxHealth);
    }
}
