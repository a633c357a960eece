/*
 * After a short delay, finds the object named Questlog and hands it the first quest in the
 * editor-set array.
 */
using UnityEngine;
using System.Collections;

public class QuestGiver : MonoBehaviour {

    [SerializeField] //Allow us to define everything inside the array from the Unity Editor
    private Quest[] quests;

    public QuestLog tmpLog;

	// Use this for initialization
	IEnumerator Start () { // Coroutine so the quest is started after a short delay b/c Questlog.cs might not immediately load
       
        yield return new WaitForSeconds(0.1F);
        tmpLog = GameObject.Find("Questlog").GetComponent<QuestLog>();
        // Only quests[0] is offered; an empty array throws here.
        tmpLog.AcceptQuest(quests[0]);
	}

}
