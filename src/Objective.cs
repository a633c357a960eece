/*
 * Holds a quest goal's required amount and type, both set in the editor, plus a running count that
 * decides completion.
 */
using UnityEngine;

//Base class for our objectives
[System.Serializable]
public abstract class Objective {

    [SerializeField]
    private int amount;

    /// <summary>
    /// This field is not serialized, so the count starts at zero for every loaded instance.
    /// </summary>
    private int currentAmount;

    [SerializeField]
    private string type;

    public int MyAmount //GET only property
    {
        get
        {
            return amount;
        }
    }

    public int MyCurrentAmount //Compound property for accessing currentamount publicly
    {
        get
        {
            return currentAmount;
        }

        set
        {
            currentAmount = value;
        }
    }

    public string MyType
    {
        get
        {
            return type;
        }
    }

    public bool IsComplete //Is the objective completed?
    {
        get
        {
            // An amount of 5 completes at a count of 5; an amount of 0 is complete from the start.
            return MyCurrentAmount >= MyAmount;
        }
    }
}
