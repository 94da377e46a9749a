/*
 * Exposes one loading overlay through static members; Awake copies the scene object and its first
 * Text, inactive ones included, into static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoading : MonoBehaviour
{

	public static GameObject loadingPanel;
	public static Text loadingText;

	public GameObject loadingGameObject;

	void Awake()
	{
		loadingPanel = loadingGameObject;
		loadingText = loadingPanel.GetComponentInChildren<Text>(true);
	}

	public static void Show(string message = "loading...")
	{
        message = Localizator.Instance().GetString(LANG.Key.LOADING);
        if (loadingText != null)
        {
            loadingText.text = message;
        }
        // Awake must have run first, since loadingPanel is used here and in Close without a null
        // check.
        loadingPanel.gameObject.SetActive (true);
	}

	public static void Close()
	{
        loadingPanel.gameObject.SetActive (false);
	}
}
