using UnityEngine;

/// <summary>
/// The main menu's panels that other scripts open.
/// </summary>
public class MMGUIManager : MonoBehaviour
{
    public GameObject merchantGemsPanel;
    public GameObject noFoodPanel;

    public void ShowMerchantGemsPanel()
    {
        AudioMaster.Instance.PlayPanelShown();
        merchantGemsPanel.SetActive(true);
    }

    public void ShowNoFoodPanel()
    {
        AudioMaster.Instance.PlayPanelShown();
        noFoodPanel.SetActive(true);
    }
}
