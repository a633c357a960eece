/*
 * Holds the two UI Text fields that the skill tooltip handlers fill in.
 */
using UnityEngine;
using UnityEngine.UI;

public class skillTooltipWindow : MonoBehaviour
{
    public Text skillName;
    public Text skillDescription;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
