/*
 * Updates health values every frame for the object GameUI_Scripts is showing: per-warrior sliders,
 * plus the radiation text for the player's own group, when the object is tagged squade, or one
 * health slider when it is tagged monster. GameUI_Scripts assigns Informer and enables or disables
 * this component, so it runs only while the panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI_SquadePanel_Scripts : MonoBehaviour
{
    public GameObject Informer;
    public Slider[] sliders_health;

    public Text t_radiation_squade;
    public Slider sl_hp_mutant;

    public void Update()
    {
        if (Informer)
        {
            if (Informer.tag == "squade")
            {
                for (int i = 0; i < Informer.GetComponent<Squade_Scripts>().Warriors.Length; i++)
                {
                    if (Informer.GetComponent<Squade_Scripts>().Warriors[i])
                    {
                        // Empty slots keep their last value; GameUI_Scripts hides those sliders
                        // when it opens the panel.
                        sliders_health[i].value = Informer.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Health;
                    }
                }

                if (Informer.GetComponent<Squade_Scripts>().GroupId == Loader.lngc.IdGroup)
                {
                    t_radiation_squade.text = string.Empty + Informer.GetComponent<Squade_Scripts>().Radiation;
                }
            }

            if (Informer.tag == "monster")
            {
                sl_hp_mutant.value = Informer.GetComponent<Monster_Scripts>().Health;
            }
        }
    }
}
