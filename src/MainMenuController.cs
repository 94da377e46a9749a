using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public Text lblMoney;
    public Text lblXP;

    void Start()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        lblMoney.text = "" + PrefsHelper.GetMoney();
        lblXP.text = "" + GameController.GetXP();
    }
}
