/*
 * Carries the menu's choices into the game: the chosen class, the save slot and whether a new
 * character is being created. updatedInfo turns true once MenuController has synced them. One
 * instance survives scene loads and PI points at it; a later copy removes itself.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo PI;

    public int mySelectedCharacter;
    public int currentSlot;
    public bool creatingNew;
    public bool updatedInfo;

    void Awake()
    {
        if (PI != null && PI != this)
        {
            Destroy(gameObject);
            return;
        }
        PI = this;
        DontDestroyOnLoad(gameObject);
    }
}
