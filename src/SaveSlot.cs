/*
 * Represents one save slot button in the menu. On Start it loads that slot's character file and
 * labels the button with the class and level, or with EMPTY when no file exists. Pressing the slot
 * does one of three things: it starts character creation for an empty slot, shows an overwrite
 * prompt when creating over an existing save, or picks the saved class and starts offline or
 * online play through PhotonLobby. Each press records the slot in MenuController.currentSlot, so
 * slot must parse as an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Photon.Pun;

public class SaveSlot : MonoBehaviour
{

    public string slot;
    PlayerData data;
    MenuController menuController;
    /// <summary>
    /// Indexed by the saved characterClass, so that value must be 0, 1 or 2.
    /// </summary>
    string[] characterNames = { "Knight", "Archer", "Mage" };

    void Start ()
    {

        menuController = GameObject.Find("MenuController").GetComponent<MenuController>();

        Load();
    }

    public void Load()
    {
        data = SaveSystem.LoadPlayer(slot);

        // The first time a slot is found empty, its DeleteSave button is turned off and the label
        // is set; once the label reads EMPTY, later loads take the next branch instead.
        if (data == null && gameObject.GetComponentInChildren<Text>().text != "EMPTY")
        {
            //Turn off the delete button in the EMPTY save slot
            GameObject.Find("DeleteSave" + slot).SetActive(false);

            gameObject.GetComponentInChildren<Text>().text = "EMPTY";
        }
        else if(data == null)
        {
            // Hide the first button inside the slot (the delete button)
            GetComponentsInChildren<Button>(true).FirstOrDefault(x => x.gameObject.transform.parent != transform.parent).gameObject.SetActive(false);
        }
        else
        {
            // For class 1 at level 7 the label reads Archer, then a line break, then Level:7.
            gameObject.GetComponentInChildren<Text>().text = characterNames[data.characterClass] + "\nLevel:" + data.level.ToString();
        }

    }

    public void OnSlotPressedNewGame()
    {
        if (data == null)
        {
            // creatingNew makes later presses on filled slots show the overwrite prompt instead of
            // starting play.
            menuController.creatingNew = true;
            GameObject.Find("MenuController").GetComponent<MenuController>().currentSlot = int.Parse(slot);

            // Panels are shown by moving them to their local origin, not by activating them.
            GameObject.Find("New Character").transform.localPosition = new Vector3(0, 0, 0); //Move forward the New Character Ui Buttons
            transform.parent.gameObject.SetActive(false);//Disable slots view
        }
        else if ( data != null && menuController.creatingNew)
        {
            //Create a prompt for overwriting confirmation
            GameObject.Find("Prompt").transform.localPosition = new Vector3(0, 0, 0); //Move forward the Prompt Panel Buttons
            GameObject.Find("MenuController").GetComponent<MenuController>().currentSlot = int.Parse(slot);
        }
        else if (data != null && !menuController.creatingNew)
        {
            // The saved class is passed on before either lobby call starts play.
            GameObject.Find("MenuController").GetComponent<MenuController>().OnClickCharacterPick(data.characterClass); // Pick the character we want to play
            GameObject.Find("MenuController").GetComponent<MenuController>().currentSlot = int.Parse(slot); //Made also so other scripts could access to the thing
            if (GameObject.Find("MenuController").GetComponent<MenuController>().playingOffline)
            {
                GameObject.Find("LobbyController").GetComponent<PhotonLobby>().OnPlayOfflineButtonClicked(); // Start the offline experience
            }
            else
            {
                GameObject.Find("LobbyController").GetComponent<PhotonLobby>().OnBattleButtonClicked(); // Start join the online experience
            }
        }
    }

    /// <summary>
    /// Repeats the empty-slot path without setting currentSlot, which the prompt branch has already
    /// set.
    /// </summary>
    public void PromptYes()
    {
        //This one probably is not needed anymore but has this functionality if creation takes place over the old save data

        GameObject.Find("New Character").transform.localPosition = new Vector3(0, 0, 0); //Move forward the New Character Ui Buttons
        transform.parent.gameObject.SetActive(false);//Disable slots view
    }

}
