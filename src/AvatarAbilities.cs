/*
 * Turns number-key presses into class skills for the local player's avatar. Start waits half a
 * second, caches PlayerStats, PlayerMovement and the PhotonView, marks all four skills ready and
 * puts the knight, archer or mage icons on the four buttons according to
 * avatarSetup.characterValue. Update, on the owning client only, sends keys 1 to 4 to UseAbility.
 * UseAbility picks the skill by class and slot, checks the pause menu, cooldown flag, learned
 * level and mana, then spends mana, runs the skill and starts its cooldown. Skill methods spawn
 * networked prefabs through PhotonNetwork.Instantiate and use coroutines to undo temporary buffs,
 * movement locks and spawned objects after a delay.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class AvatarAbilities : MonoBehaviour
{
    /// <summary>
    /// Reassigned from this object in Start, so whatever the inspector holds is replaced; Update
    /// reads IsMine so only the owning client acts.
    /// </summary>
    public PhotonView PV;
    /// <summary>
    /// Never fetched here, so it must be set in the inspector; its characterValue selects the class
    /// in Start and UseAbility, and its myCharacter supplies the KnightAttack, ArcherAttack and
    /// MageAttack components.
    /// </summary>
    public AvatarSetup avatarSetup;
    /// <summary>
    /// Holds the weapon most recently spawned by HeavyBlow.
    /// </summary>
    private GameObject weapon;
    public PlayerMovement playerMovement;
    private PlayerStats playerStats;
    /// <summary>
    /// One flag per skill slot, indexed by the same id as UseAbility; Cooldown clears each flag and
    /// sets it again after the delay.
    /// </summary>
    public bool[] abilityReady = new bool[4];
    //ARCHER
    public Sprite skill1ArcherSprite;
    /// <summary>
    /// Sprite put on every arrow fired by Multishot and shootMultishot; skill1ArcherSprite plays
    /// the same role for MagicArrow.
    /// </summary>
    public Sprite skill4ArcherSprite;
    //UI
    public Button skill1Button;
    /// <summary>
    /// Start changes only the Image sprite of each button.
    /// </summary>
    public Button skill2Button;
    public Button skill3Button;
    public Button skill4Button;
    //Ability Icons
    //knight
    public Sprite knightSkill1Icon;
    public Sprite knightSkill2Icon;
    public Sprite knightSkill3Icon;
    public Sprite knightSkill4Icon;
    //archer
    public Sprite archerSkill1Icon;
    public Sprite archerSkill2Icon;
    public Sprite archerSkill3Icon;
    public Sprite archerSkill4Icon;
    //mage
    public Sprite mageSkill1Icon;
    public Sprite mageSkill2Icon;
    public Sprite mageSkill3Icon;
    public Sprite mageSkill4Icon;

    /// <summary>
    /// Runs as a coroutine so the half-second wait comes first; until it ends playerStats stays
    /// null and abilityReady stays all false, so no skill can fire. A characterValue other than 0,
    /// 1 or 2 leaves the button icons unchanged.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(.5f);
        playerStats = this.gameObject.GetComponent<PlayerStats>();
                
        for (int i = 0; i < 4; i++)
        {
            abilityReady[i] = true;
        }

        playerMovement = GetComponent<PlayerMovement>();


        PV = GetComponent<PhotonView>();
        // The icon sets show that 0 is knight, 1 archer and 2 mage, the same numbering the outer
        // switch in UseAbility uses.
        if (avatarSetup.characterValue == 0) 
        {
            skill1Button.GetComponent<Image>().sprite = knightSkill1Icon;
            skill2Button.GetComponent<Image>().sprite = knightSkill2Icon;
            skill3Button.GetComponent<Image>().sprite = knightSkill3Icon;
            skill4Button.GetComponent<Image>().sprite = knightSkill4Icon;
        }
        else if (avatarSetup.characterValue == 1)
        {
            skill1Button.GetComponent<Image>().sprite = archerSkill1Icon;
            skill2Button.GetComponent<Image>().sprite = archerSkill2Icon;
            skill3Button.GetComponent<Image>().sprite = archerSkill3Icon;
            skill4Button.GetComponent<Image>().sprite = archerSkill4Icon;
        }
        else if (avatarSetup.characterValue == 2)
        {
            skill1Button.GetComponent<Image>().sprite = mageSkill1Icon;
            skill2Button.GetComponent<Image>().sprite = mageSkill2Icon;
            skill3Button.GetComponent<Image>().sprite = mageSkill3Icon;
            skill4Button.GetComponent<Image>().sprite = mageSkill4Icon;
        }        
    }

    /// <summary>
    /// Runs every frame but returns early on remote copies of the avatar, so only the owner's
    /// keyboard triggers skills.
    /// </summary>
    void Update()
    {
        // playerStats is set once Start's half-second wait is over
        if (!PV.IsMine || playerStats == null)
            return;

        for (int i = 0; i < 4; i++)
        {
            // Key names are the strings "1" to "4", so key 1 maps to id 0 and key 4 to id 3; key
            // presses from a dead player are ignored.
            if (Input.GetKeyDown(Convert.ToString(i + 1)) && !playerStats.IsDead)
            {
                UseAbility(i);
            }
        }



    }

    /// <summary>
    /// Only forwards the amount; callers pass a negative cost and have already checked currentMana
    /// themselves.
    /// </summary>
    private void ChangeMana(int amount)
    {
        playerStats.ChangeMana(amount);
    }

    /// <summary>
    /// Outer switch on characterValue, inner switch on id; an id outside 0 to 3 or an unknown class
    /// does nothing. Every branch logs, then requires that the PauseMenu on the scene's MenuCanvas
    /// object is off, the slot's abilityReady flag is set, its skill level is above 0 and mana
    /// covers the cost; only slot 0 also requires canMove. The cooldown starts after the skill
    /// call, so a skill's own timers and its cooldown run side by side.
    /// </summary>
    public void UseAbility(int id)
    {
        switch (this.avatarSetup.characterValue)
        {
            // Knight mana cost and cooldown in seconds: Bash 10 and 3, HeavyBlow 10 and 5, Prayer
            // 10 and 5, DimensionalSwing 20 and 5.
            case 0:
                switch (id)
                {
                    case 0:
                        print("Used ability 1");
                        // The movement check keeps slot 0 from firing while Bash, Prayer or
                        // ArrowRain has set canMove to false.
                        if (this.playerMovement.canMove == true && !GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {
                            if (abilityReady[id] == true && playerStats.skillLevels[0] > 0)
                            {
                                // The test allows spending down to exactly zero: with 10 mana the
                                // skill fires and leaves 0, with 9 nothing happens and no cooldown
                                // starts.
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.Bash();
                                    StartCoroutine(Cooldown(3, id));
                                }
                            }
                        }
                        break;
                    case 1:
                        print("Used ability 2");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[1] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.HeavyBlow();
                                    StartCoroutine(Cooldown(5, id));
                                }

                            }
                        }
                        break;
                    case 2:
                        print("Used ability 3");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[2] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.Prayer();
                                    StartCoroutine(Cooldown(5, id));

                                }
                            }
                        }
                        break;
                    case 3:
                        print("Used ability 4"); 
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[3] > 0)
                            {
                                if ((playerStats.currentMana - 20) >= 0)
                                {
                                    ChangeMana(-20);
                                    this.DimensionalSwing();
                                    StartCoroutine(Cooldown(5, id));
                                }
                            }
                        }
                        break;
                }
                break;
            // Archer mana cost and cooldown in seconds: MagicArrow 5 and 2, ArrowRain 10 and 4,
            // WindsGrace 10 and 5, Multishot 20 and 3.
            case 1:
                switch (id)
                {
                    case 0:
                        print("Used ability 1");
                        if (this.playerMovement.canMove == true && !GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {
                            if (abilityReady[id] == true && playerStats.skillLevels[0] > 0)
                            {
                                if ((playerStats.currentMana - 5) >= 0)
                                {
                                    ChangeMana(-5);
                                    this.MagicArrow();
                                    StartCoroutine(Cooldown(2, id));
                                }
                            }
                        }
                        break;
                    case 1:
                        print("Used ability 2");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[1] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.ArrowRain();
                                    StartCoroutine(Cooldown(4, id));

                                }

                            }
                        }
                        break;
                    case 2:
                        print("Used ability 3");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[2] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.WindsGrace();
                                    StartCoroutine(Cooldown(5, id));
                                }
                            }
                        }
                        break;
                    case 3:
                        print("Used ability 4");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {
                            if (abilityReady[id] == true && playerStats.skillLevels[3] > 0)
                            {
                                if ((playerStats.currentMana - 20) >= 0)
                                {
                                    ChangeMana(-20);
                                    this.Multishot();
                                    StartCoroutine(Cooldown(3, id));
                                }
                            }
                        }
                        break;
                }
                break;
            // Mage mana cost and cooldown in seconds: Fireball 10 and 3, CircleOfAid 15 and 10,
            // EverythingWillFreeze 10 and 12, BlackHole 20 and 8.
            case 2:
                switch (id)
                {
                    case 0:
                        print("Used ability 1");
                        if (this.playerMovement.canMove == true && !GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {
                            if (abilityReady[id] == true && playerStats.skillLevels[0] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.Fireball();
                                    StartCoroutine(Cooldown(3, id));
                                }
                            }
                        }
                        break;
                    case 1:
                        print("Used ability 2");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[1] > 0)
                            {
                                if ((playerStats.currentMana - 15) >= 0)
                                {
                                    ChangeMana(-15);
                                    this.CircleOfAid();
                                    // A circle lives about 5 seconds, so the 10-second cooldown
                                    // keeps at most one circle per player at a time.
                                    StartCoroutine(Cooldown(10, id));

                                }

                            }
                        }
                        break;
                    case 2:
                        print("Used ability 3");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {

                            if (abilityReady[id] == true && playerStats.skillLevels[2] > 0)
                            {
                                if ((playerStats.currentMana - 10) >= 0)
                                {
                                    ChangeMana(-10);
                                    this.EverythingWillFreeze();
                                    StartCoroutine(Cooldown(12, id));
                                }
                            }
                        }
                        break;
                    case 3:
                        print("Used ability 4");
                        if (!GameObject.Find("MenuCanvas").GetComponent<PauseMenu>().inGameMenuIsOn)
                        {
                            if (abilityReady[id] == true && playerStats.skillLevels[3] > 0)
                            {
                                if ((playerStats.currentMana - 20) >= 0)
                                {
                                    ChangeMana(-20);
                                    this.BlackHole();
                                    StartCoroutine(Cooldown(8, id));
                                }
                            }
                        }
                        break;
                }
                break;
        }
      
    }

    /// <summary>
    /// Locks movement and gives an impulse of 250 along the unit vector from the player toward the
    /// mouse's world position; FinishDash lifts the lock 0.3 seconds later.
    /// </summary>
    void Bash()
    {
        playerMovement.canMove = false;
        playerMovement.myCC.AddForce((Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position).normalized * 250, ForceMode2D.Impulse);

        StartCoroutine(FinishDash(0.3f));
    }

    /// <summary>
    /// Ends the dash by zeroing velocity and restoring movement, pushes enemies away from the
    /// landing point, then spawns the smoke. The 100-unit search gathers distant enemies, but
    /// AddExplosionForce scales by 1 - distance/5: an enemy 2 units away gets 60, one 5 units away
    /// gets 0, and one farther off gets a negative factor, so the force points back toward the
    /// knight. Every Enemy-tagged collider needs a Rigidbody2D here.
    /// </summary>
    IEnumerator FinishDash(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        float radius = 100f;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(playerMovement.myCC.transform.localPosition, radius);
        playerMovement.myCC.velocity = Vector2.zero;
        playerMovement.canMove = true;
        foreach (var hitCollider in hitColliders)
        {
            
            if (hitCollider.gameObject.tag == "Enemy")
            {
                print(hitCollider.gameObject.transform.name);
                hitCollider.GetComponent<Rigidbody2D>().AddExplosionForce(100f, playerMovement.myCC.transform.localPosition, 5f);

            }
        }

        DashAnimation();

    }



    /// <summary>
    /// The flag drops at once and comes back after the delay; a second cooldown on the same slot
    /// cannot start meanwhile because UseAbility checks the flag first.
    /// </summary>
    IEnumerator Cooldown(float seconds, int index)
    {
        abilityReady[index] = false;
        yield return new WaitForSeconds(seconds);
        abilityReady[index] = true;
    }

    /// <summary>
    /// Spawns the BashSmoke prefab from the PhotonPrefabs/Abilities resources at the player's
    /// position; PhotonNetwork.Instantiate creates it for the other clients in the room as well.
    /// </summary>
    [PunRPC]
    void DashAnimation()
    {
        GameObject dashAnim = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "BashSmoke"), transform.position, Quaternion.identity);
        dashAnim.SetActive(true);
    }

    //KNIGHT - SKILL 2
    void HeavyBlow()
    {
        // The weapon is spawned first because its rotation orients the slash, which appears at the
        // KnightAttack fire point and is parented to the player so it follows the avatar; the
        // HeavyBlow animator bool is set and not cleared in this method.
        weapon = avatarSetup.myCharacter.GetComponent<KnightAttack>().SpawnWeapon();
        GameObject HeavySlash = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "HeavySlashParent"), avatarSetup.myCharacter.GetComponent<KnightAttack>().firePoint.transform.position, weapon.transform.rotation);
        HeavySlash.transform.parent = transform;
        Animator weaponAnim = weapon.GetComponent<Animator>();
        weaponAnim.SetBool("HeavyBlow", true);
    }

    //KNIGHT - SKILL 3
    void Prayer()
    {
        // The buff grows 10 per skill level, so level 2 gives +20 armor; FinishPrayer subtracts
        // this same captured value after 3 seconds, so a level gained meanwhile does not change
        // what is removed.
        int armorBuff = playerStats.skillLevels[2] * 10;
        playerStats.armor = playerStats.armor + armorBuff;
        
        float radius = 100f;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(playerMovement.myCC.transform.localPosition, radius);
        playerMovement.myCC.velocity = Vector2.zero;
        // Movement stays locked for the whole prayer; FinishPrayer restores it together with the
        // armor and destroys the zone.
        playerMovement.canMove = false;
        GameObject Zone = PrayerAnimation();
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.gameObject.tag == "Enemy")
            {
                print(hitCollider.gameObject.transform.name);
                hitCollider.GetComponent<Rigidbody2D>().AddExplosionForce(100f, playerMovement.myCC.transform.localPosition, 5f);
            }
        }

        StartCoroutine(FinishPrayer(3, armorBuff, Zone));
    }

    /// <summary>
    /// Returns the spawned zone so FinishPrayer can remove it through PhotonNetwork.Destroy.
    /// </summary>
    [PunRPC]
    GameObject PrayerAnimation()
    {
        GameObject zone = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "PrayerZone"), transform.position, Quaternion.identity);
        return zone;
    }
    [PunRPC]
    IEnumerator FinishPrayer(float seconds, int bonusArmor, GameObject zone)
    {
        yield return new WaitForSeconds(seconds);
        playerMovement.canMove = true;
        playerStats.armor = playerStats.armor - bonusArmor;
        PhotonNetwork.Destroy(zone);
    }

    //KNIGHT - SKILL 4
    void DimensionalSwing()
    {
        // The swing gets this player's stats for its damage formula, and its x and y scale grow by
        // the skill level, so level 3 adds 3 to each axis of the prefab's scale.
        GameObject DS = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "DimensionalSwing"), transform.position, transform.rotation);
        DS.GetComponent<DimensionalSwing>().playerStats = playerStats;
        DS.transform.localScale += new Vector3(this.playerStats.skillLevels[3], this.playerStats.skillLevels[3], 0);
    }

    //ARCHER - SKILL 1
    void MagicArrow()
    {
        // Reuses ArcherAttack.Shoot for the arrow, then sets its penetration to the skill level,
        // never below 1, and swaps its sprite.
        GameObject arrow = avatarSetup.myCharacter.GetComponent<ArcherAttack>().Shoot();
        arrow.GetComponent<Bullet>().penetration = Math.Max(1, playerStats.skillLevels[0]);
        arrow.GetComponent<SpriteRenderer>().sprite = skill1ArcherSprite;
    }

    //ARCHER - SKILL 2
    void ArrowRain()
    {
        // Placed at the mouse's world x and y with z forced to 0 so it lies in the 2D plane; it
        // gets this player's stats, and the player stays rooted until DestroyArrowRain runs 3
        // seconds later.
        GameObject arrowRain = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "ArrowRain"), new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0f), Quaternion.identity);
        arrowRain.GetComponent<ArrowRain>().playerStats = playerStats;
        playerMovement.canMove = false;

        StartCoroutine(DestroyArrowRain(3, arrowRain));
    }

    IEnumerator DestroyArrowRain(float seconds, GameObject arrowRain)
    {
        yield return new WaitForSeconds(seconds);
        playerMovement.canMove = true;
        PhotonNetwork.Destroy(arrowRain);
    }

    //ARCHER - SKILL 3
    void WindsGrace()
    {
        GameObject windsGraceAura = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "WindsGrace"), transform.position, Quaternion.identity);
        // Parenting keeps the aura on the player; the 0.2 downward shift is applied after
        // parenting, in world space.
        windsGraceAura.transform.parent = transform;
        windsGraceAura.transform.position += new Vector3(0, -0.2f, 0);
        // Level 2 gives +10 dexterity and +0.4 movement speed; the buff lasts max(3, 2 × level)
        // seconds, so 3 seconds at level 1 and 8 at level 4, and EndWindsGrace removes the same
        // captured amounts.
        int dexBuff = 5 * playerStats.skillLevels[2];
        float speedBuff = 0.2f * playerStats.skillLevels[2];
        playerStats.dexterity += dexBuff;
        playerMovement.movementSpeed += speedBuff;

        StartCoroutine(EndWindsGrace(Math.Max(3, playerStats.skillLevels[2] * 2), windsGraceAura, dexBuff, speedBuff));
    }

    IEnumerator EndWindsGrace(float seconds, GameObject windsGraceAura, int dexBuff, float speedBuff)
    {
        yield return new WaitForSeconds(seconds);

        playerStats.dexterity -= dexBuff;
        playerMovement.movementSpeed -= speedBuff;
        PhotonNetwork.Destroy(windsGraceAura);
    }

    //ARCHER - SKILL 4
    void Multishot()
    {
        // One extra arrow per three levels, capped at 25: level 6 gives 3 + 2 = 5 arrows. The
        // first rotation turns the fire point back by about half the fan: 360 - (5/2 × 5) = 350
        // degrees, with integer division making 5/2 equal 2.
        int amountOfArrows = Math.Min(3 + (playerStats.skillLevels[3] / 3), 25);
        Quaternion aim = avatarSetup.myCharacter.GetComponent<ArcherAttack>().firePoint.localRotation;
        Quaternion rotationChange = Quaternion.Euler(0f, 0f, 360 - (amountOfArrows / 2 * 5));
        avatarSetup.myCharacter.GetComponent<ArcherAttack>().firePoint.transform.rotation *= rotationChange;
        for (int i = 0; i < amountOfArrows; i++)
        {
            // Each arrow passes a fixed 5-degree turn to Shoot.
            Quaternion rotationChange2 = Quaternion.Euler(0f, 0f, 1 * 5);
            GameObject newArrow = avatarSetup.myCharacter.GetComponent<ArcherAttack>().Shoot(rotationChange2);
            newArrow.GetComponent<SpriteRenderer>().sprite = skill4ArcherSprite;
        }
        // The fan turned the fire point; later shots aim straight again.
        avatarSetup.myCharacter.GetComponent<ArcherAttack>().firePoint.localRotation = aim;
    }




    /// <summary>
    /// Fires arrows one at a time with the given delay before each. For any non-negative skill
    /// level the count expression gives 25. Each arrow's angle is i × 5 degrees for positive i and
    /// 0 for the first arrow.
    /// </summary>
    IEnumerator shootMultishot(float seconds)
    {
        int amountOfArrows = Math.Min(25 + (playerStats.skillLevels[3] / 3), 25);
        for (int i = 0; i < amountOfArrows; i++)
        {
            yield return new WaitForSeconds(seconds);

            int rotation = 0;
            if (i > (i / 2))
            {
                rotation = (i * 5);
            }
            else if (i < (i / 2))
            {
                rotation = (i * 5);
            }
            Quaternion rotationChange = Quaternion.Euler(0f, 0f, rotation);
            GameObject newArrow = avatarSetup.myCharacter.GetComponent<ArcherAttack>().Shoot(rotationChange);
            newArrow.GetComponent<SpriteRenderer>().sprite = skill4ArcherSprite;
        }

    }

    /// <summary>
    /// Turns the spawn by 270 - 180 = 90 degrees around z relative to the mage's fire point, pushes
    /// it with an impulse of 14 along the fire point's up axis and gives it this component; after 1
    /// second FireballTimer ends the flying animation and calls explodeFireball.
    /// </summary>
    void Fireball()
    {
        MageAttack MA = avatarSetup.myCharacter.GetComponent<MageAttack>();

        Quaternion rotationChange = Quaternion.Euler(0f, 0f, 270 - 180);
        GameObject FB = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "Fireball"), MA.firePoint.position, MA.firePoint.rotation * rotationChange);
        FB.GetComponent<Animator>().SetBool("Flying", true);
        FB.GetComponent<Fireball>().avatarAbilities = GetComponent<AvatarAbilities>();
        FB.GetComponent<Rigidbody2D>().AddForce(MA.firePoint.up * 14f, ForceMode2D.Impulse);
        StartCoroutine(FireballTimer(1, FB));

    }

    IEnumerator FireballTimer(float seconds, GameObject fireball)
    {
        yield return new WaitForSeconds(seconds);
        fireball.GetComponent<Animator>().SetBool("Flying", false);
        fireball.GetComponent<Fireball>().explodeFireball();

    }

    void CircleOfAid()
    {
        GameObject CoA = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "CircleOfAid"), transform.position, Quaternion.identity);
        // Heal per tick is 4 per skill level, so level 3 heals 12; CircleOfAid also deals that
        // same amount as damage to enemies.
        CoA.GetComponent<CircleOfAid>().healAmount = playerStats.skillLevels[1] * 4;
    }

    void EverythingWillFreeze()
    {
        GameObject EWF = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "EverythingWillFreeze"), transform.position, Quaternion.identity);
        // The 3-second life covers EverythingWillFreeze's pulses: its last 2-second freeze starts
        // at 0.8 seconds and ends at 2.8, before this destroy.
        StartCoroutine(DestroyEWF(3f, EWF));
    }

    IEnumerator DestroyEWF(float seconds, GameObject ewf)
    {
        yield return new WaitForSeconds(seconds);
        PhotonNetwork.Destroy(ewf);
    }
    void BlackHole()
    {
        MageAttack MA = avatarSetup.myCharacter.GetComponent<MageAttack>();
        // Launched from the mage's fire point with a small impulse of 3 along its up axis;
        // BlackHole then pulls enemies in and removes itself when its tick count runs out.
        GameObject BH = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Abilities", "BlackHole"), MA.firePoint.position, MA.firePoint.rotation);
        BH.GetComponent<Rigidbody2D>().AddForce(MA.firePoint.up * 3f, ForceMode2D.Impulse);
    }

    
}
