// Stand-in for the chat window of Photon's chat package: it shows one channel at a time.
using UnityEngine;
using UnityEngine.UI;

public class ChatGui : MonoBehaviour
{
    public string selectedChannelName;
    public Text CurrentChannelText;

    public void ShowChannel(string channelName)
    {
        selectedChannelName = channelName;
        if (CurrentChannelText != null) CurrentChannelText.text = channelName;
    }
}
