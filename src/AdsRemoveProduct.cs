using UnityEngine;

public class AdsRemoveProduct{

	/// <summary>
	/// Prefs key for the ads-removed flag. Renaming it changes which stored value is read.
	/// </summary>
	public const string PREFS_ADS_REMOVED = "ads_removed";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
