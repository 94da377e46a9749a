/*
 * Sets its object's Text to the localized string for key when UpdateText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizator : MonoBehaviour
{
    public LANG.Key key;

    public void UpdateText()
    {
        GetComponent<Text>().text = Localizator.Instance().GetString(key);
    }
}
