/*
 * Logs a message and shows it in the single registered panel; Show fails if no UIMessage has run
 * Awake yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessage : MonoBehaviour
{
    private static UIMessage instance;

    public GameObject messagePanel;
    public Text messageText;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string message)
    {
        Log.i("message: " + message);
        instance.messageText.text = message;
        instance.messagePanel.SetActive(true);
    }
}
