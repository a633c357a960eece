/*
 * A quest: its title, its description and the items it asks to collect. It is complete once every
 * objective is.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Quest
{
    [SerializeField]
    private string title;

    [SerializeField]
    private string description;

    [SerializeField]
    private CollectObjective[] collectObjectives;

    public string MyTitle
    {
        get { return title; }
    }

    public string MyDescription
    {
        get { return description; }
    }

    public CollectObjective[] MyCollectObjectives
    {
        get { return collectObjectives; }
    }

    public bool IsComplete
    {
        get { return collectObjectives.All(o => o.IsComplete); }
    }
}
