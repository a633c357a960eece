/*
 * Spends stat points on strength, dexterity or intelligence for the PlayerStats three parents up.
 * The three stat buttons are hidden while no points remain.
 */
using UnityEngine;

public class StatsController : MonoBehaviour
{
	PlayerStats myPlayerStats;

	GameObject strButton;
	GameObject dexButton;
	GameObject intButton;

	/// <summary>
	/// Starts true so the first check hides the buttons when there are no points.
	/// </summary>
	private bool isEnabled = true;
	// Start is called before the first frame update
	void Start()
    {
		myPlayerStats = gameObject.transform.parent.parent.parent.GetComponent<PlayerStats>();
		strButton = GameObject.Find("StrButton");
		dexButton = GameObject.Find("DexButton");
		intButton = GameObject.Find("IntButton");
		AreButtonsActive();

	}

	/// <summary>
	/// The buttons are toggled only when the wanted state differs from isEnabled.
	/// </summary>
	public void AreButtonsActive()
	{
		if(myPlayerStats.statPoints > 0)
		{
			if(!isEnabled)
			{
				strButton.SetActive(true);
				dexButton.SetActive(true);
				intButton.SetActive(true);
				isEnabled = true;
			}
		}
		else
		{
			if(isEnabled)
			{
				strButton.SetActive(false);
				dexButton.SetActive(false);
				intButton.SetActive(false);
				isEnabled = false;
			}
		}
	}
	public void AddStr()
	{
		if (myPlayerStats.statPoints > 0)
		{
			myPlayerStats.strength += 1;
			// Adds 1% of maxHealth, truncated, so 150 becomes 151 while anything under 100 gains
			// nothing.
			myPlayerStats.maxHealth += (int)(0.01 * myPlayerStats.maxHealth);
			myPlayerStats.statPoints -= 1;
			AreButtonsActive();
		}
	}
	public void AddDex()
	{
		if (myPlayerStats.statPoints > 0)
		{
			myPlayerStats.dexterity += 1;
			// Each dexterity point raises movement speed by 0.15.
			gameObject.transform.parent.parent.parent.GetComponent<PlayerMovement>().movementSpeed += 0.15f;
			myPlayerStats.statPoints -= 1;
			AreButtonsActive();
		}
	}
	public void AddInt()
	{
		if (myPlayerStats.statPoints > 0)
		{
			myPlayerStats.intelligence += 1;
			myPlayerStats.maxMana += (int)(0.01 * myPlayerStats.maxMana);
			myPlayerStats.statPoints -= 1;
			AreButtonsActive();
		}
	}
}
