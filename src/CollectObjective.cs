/*
 * Adds one to the count whenever a reported name matches the objective type, ignoring case, then
 * has the quest log refresh its selection and check completion.
 */
using UnityEngine;

//Objective for collecting different types od objects (Items wil fall under here)
[System.Serializable]
public class CollectObjective : Objective {
    
    //Update the objective (Have we found the item?)
    public void UpdateObjective(string objective)
    {
        if (MyType.ToLower() == objective.ToLower())
        {
            MyCurrentAmount += 1; // If its the first time it will go from 0 to 1
            QuestLog.MyInstance.UpdateSelected();
            QuestLog.MyInstance.CheckCompletion();
        }

    }
}
