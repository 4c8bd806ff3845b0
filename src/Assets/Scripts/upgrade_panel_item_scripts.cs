/*
 * Shows one upgrade entry: UpdateInfoPerc sets the slider range to Max_level and its value to
 * NowLevel, then enables the button with the upgrade label while NowLevel is below Max_level, or
 * disables it with the max-level label otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class upgrade_panel_item_scripts : MonoBehaviour
{
    public Text t_btn_upgrade;
    public Button btn_upgrade;
    public Slider slr_upgrade;

    public int Max_level;
    /// <summary>
    /// Set both levels before calling UpdateInfoPerc; nothing here reads them again later.
    /// </summary>
    public int NowLevel;

    void Sssdtart()
    {
        UpdateInfoPerc();
    }

    public void UpdateInfoPerc()
    {
        slr_upgrade.maxValue = Max_level;
        slr_upgrade.value = NowLevel;

        if (NowLevel < Max_level)
        {
            t_btn_upgrade.text = Loader.lngc.EventsText[98].ToUpper(); // Улучшить.
            btn_upgrade.interactable = true;
        }
        else
        {
            t_btn_upgrade.text = Loader.lngc.EventsText[99].ToUpper(); // Максимальный уровень.
            btn_upgrade.interactable = false;
        }
    }
}
