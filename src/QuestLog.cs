/*
 * The quest log ("Questlog"): holds the accepted quests and shows each with its description and the
 * progress of its objectives, marking a complete one. MyInstance points at the local player's log.
 * Picked-up items are handed to every collect objective by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestLog : MonoBehaviour
{
    public static QuestLog MyInstance;

    [SerializeField]
    private Text questText;

    private List<Quest> quests = new List<Quest>();
    private List<Quest> completed = new List<Quest>();

    void Awake()
    {
        if (GetComponentInParent<Photon.Pun.PhotonView>().IsMine)
            MyInstance = this;
    }

    public void AcceptQuest(Quest quest)
    {
        quests.Add(quest);
        UpdateSelected();
    }

    public void UpdateObjectives(string itemName)
    {
        foreach (Quest quest in quests)
            foreach (CollectObjective objective in quest.MyCollectObjectives)
                objective.UpdateObjective(itemName);
    }

    public void UpdateSelected()
    {
        string text = "";
        foreach (Quest quest in quests)
        {
            text += quest.MyTitle + (quest.IsComplete ? " (Complete)" : "") + "\n" + quest.MyDescription + "\n";
            foreach (CollectObjective objective in quest.MyCollectObjectives)
                text += objective.MyType + ": " + objective.MyCurrentAmount + "/" + objective.MyAmount + "\n";
        }
        questText.text = text;
    }

    public void CheckCompletion()
    {
        foreach (Quest quest in quests)
        {
            if (quest.IsComplete && !completed.Contains(quest))
            {
                completed.Add(quest);
                Debug.Log("Quest complete: " + quest.MyTitle);
            }
        }
    }
}
