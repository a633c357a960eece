/*
 * Drives the in-game HUD. While the pause menu is open it hides every bar and panel each frame.
 * Otherwise it keeps the bars shown and lets hotkeys open and close the quest log (L), stats (C),
 * spells (N) and inventory (B), with Escape closing stats, spells and inventory. Each panel has a
 * public flag that the toggle methods keep in step with the panel's active state. At startup it
 * briefly activates the inventory and quest log, then after a further delay loads the saved items,
 * writing a save first if none exists or a new character is being created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class toggleScript : MonoBehaviour
{

    public GameObject statsPanel;
    public bool AreStatsEnabled = false;
    public GameObject quickBar;
    public GameObject xpBar;
    public GameObject hpBar;
    public GameObject manaBar;
    public GameObject naviBar;
    public GameObject spellsPanel;
    public bool AreSpellsEnabled = false;
    public GameObject InventoryUI;
    public GameObject dropItemArea;
    public bool IsInventoryEnabled = false;
    public GameObject questLog;
    public bool isQuestLogEnabled = false;

    public GameObject itemSaveManager;
    PauseMenu pauseMenu;


    IEnumerator Start()
    {
        pauseMenu = GameObject.Find("MenuCanvas").GetComponent<PauseMenu>();

        // The inventory and quest log stay active for 0.2 seconds so their components can
        // initialise before they are hidden, unless a hotkey opened them meanwhile.
        InventoryUI.SetActive(true);
        questLog.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        questLog.SetActive(isQuestLogEnabled);
        InventoryUI.SetActive(IsInventoryEnabled);

        StartCoroutine(loadItems());
    }

    IEnumerator loadItems()
    {
        yield return new WaitForSeconds(1f); //Wait for Itemsaving manager to pickup the latest saveslot number

        InventoryUI.SetActive(true);
        // When there is no equipment file yet, or a new character is being created, the current
        // empty inventory is saved first so the load that follows reads no older items.
        if (itemSaveManager.GetComponent<ItemSaveManager>().checkIfFileExists() == false || PlayerInfo.PI.creatingNew)
        {
            InventoryUI.GetComponent<InventoryManager>().saveItems();
        }

        InventoryUI.GetComponent<InventoryManager>().loadItems();
        InventoryUI.SetActive(IsInventoryEnabled);
    }

    // Update is called once per frame
    void Update()
    {

        // The pause branch deactivates the panels and clears their flags; panels are not reopened
        // when the menu closes.
        if (pauseMenu.inGameMenuIsOn)
        {
            isQuestLogEnabled = AreStatsEnabled = AreSpellsEnabled = IsInventoryEnabled = false;
            questLog.SetActive(false);
            dropItemArea.SetActive(false);
            statsPanel.SetActive(false);
            quickBar.SetActive(false);
            xpBar.SetActive(false);
            hpBar.SetActive(false);
            manaBar.SetActive(false);
            naviBar.SetActive(false);
            spellsPanel.SetActive(false);
            InventoryUI.SetActive(false);
        }
        else
        {
            // These bars are set active on every unpaused frame, which undoes what the pause
            // branch hid.
            quickBar.SetActive(true);
            xpBar.SetActive(true);
            hpBar.SetActive(true);
            manaBar.SetActive(true);
            naviBar.SetActive(true);
            
            // The hotkeys open only the local player's own panels, not a teammate's.
            if (!GetComponentInParent<Photon.Pun.PhotonView>().IsMine)
            {
                return;
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                if (isQuestLogEnabled)
                {
                    ToggleOffQuestLog();
                }
                else
                {
                    ToggleOnQuestLog();
                }
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                if (AreStatsEnabled)
                {
                    ToggleOffStats();
                }
                else
                {
                    ToggleOnStats();
                }

            }

            // The three Escape checks are independent, so one press closes every open panel among
            // stats, spells and inventory; the quest log ignores Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (AreStatsEnabled)
                {
                    ToggleOffStats();
                }
            }

            if (Input.GetKeyDown(KeyCode.N))
            {
                if (AreSpellsEnabled)
                {
                    ToggleOffSpells();
                }
                else
                {
                    ToggleOnSpells();
                }

            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (AreSpellsEnabled)
                {
                    ToggleOffSpells();
                }
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                if (IsInventoryEnabled)
                {
                    ToggleOffInventory();
                }
                else
                {
                    ToggleOnInventory();
                }

            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (IsInventoryEnabled)
                {
                    ToggleOffInventory();
                }
            }
        }
    }

    public void ToggleOnStats()
    {
        statsPanel.SetActive(true);
        AreStatsEnabled = true;
        // StatsController is looked up by object name each time the panel opens, and
        // AreButtonsActive is called only after the panel is active.
        GameObject.Find("StatsController").GetComponent<StatsController>().AreButtonsActive();
    }

    public void ToggleOffStats()
    {
        statsPanel.SetActive(false);
        AreStatsEnabled = false;
    }

    public void ToggleOnSpells()
    {
        spellsPanel.SetActive(true);
        AreSpellsEnabled = true;
        GameObject.Find("SkillsWindowController").GetComponent<SkillsWindowController>().AreButtonsActive();
    }

    public void ToggleOffSpells()
    {
        spellsPanel.SetActive(false);
        AreSpellsEnabled = false;
    }

    /// <summary>
    /// The drop area is shown and hidden together with the inventory.
    /// </summary>
    public void ToggleOnInventory()
    {
        InventoryUI.SetActive(true);
        dropItemArea.SetActive(true);
        IsInventoryEnabled = true;
    }

    public void ToggleOffInventory()
    {
        InventoryUI.SetActive(false);
        dropItemArea.SetActive(false);
        IsInventoryEnabled = false;
    }

    public void ToggleOnQuestLog()
    {
        questLog.SetActive(true);
        isQuestLogEnabled = true;
    }

    public void ToggleOffQuestLog()
    {
        questLog.SetActive(false);
        isQuestLogEnabled = false;
    }

}
