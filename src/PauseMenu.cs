/*
 * Escape toggles the pause panel. Leaving the game saves the local player's stats, quits the
 * Photon room and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



using Photon.Pun;






public class PauseMenu : MonoBehaviour
{

	public GameObject InGameMenuUI;
	public GameObject optionsMenu;
	public GameObject keyBindsMenu;
	public bool inGameMenuIsOn = false;

	// Update is called once per frame
	void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
		{
			// inGameMenuIsOn decides whether the next Escape press closes or opens the panel.
			if (inGameMenuIsOn)
				BackToGame();
			else
				GoToGameMenu();
		}
	}

	// metoda powrotu do gry, po naciśnieciu przycisku 
	public void BackToGame()
	{
		// The options and key-binds panels are hidden too, so none stays open after closing.
		InGameMenuUI.SetActive(false);
		optionsMenu.SetActive(false);
		keyBindsMenu.SetActive(false);
		inGameMenuIsOn = false;
	}

	private void GoToGameMenu()
	{
		InGameMenuUI.SetActive(true);     //wyśweltenie UI Pauzy
		inGameMenuIsOn = true;
	}

	// metoda powrotu do menu głównego, po naciśnieciu przycisku
	public void BackToMainMenu()
	{
			// Only the locally owned PlayerStats is saved, and the save runs before the room is
			// left.
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
			foreach (GameObject player in players)
			{
				var stats = player.GetComponent<PlayerStats>();
				if (stats.photonView.IsMine == true)
				stats.Save();
			}

		PhotonNetwork.LeaveRoom(true);
		SceneManager.LoadScene("Menu");
	}
}
