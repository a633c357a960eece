/*
 * Each channel button shows its channel name and opens that channel in the chat window when
 * clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{
    public string Channel;

    public void SetChannel(string channel)
    {
        this.Channel = channel;
        // Writes the name onto the first child Text label, so the label always matches Channel.
        Text t = this.GetComponentInChildren<Text>();
        t.text = this.Channel;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // Looks up the scene's ChatGui again on every click.
        ChatGui chatNewComponent = FindObjectOfType<ChatGui>();
        chatNewComponent.ShowChannel(this.Channel);
    }
}
