/*
 * Holds a task row's icon and label, filled by TaskPanel_Scripts, and a toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task_Scripts : MonoBehaviour
{
    public Image Icon_task;
    public Text t_label_task;
    public Toggle Enabler_task;
}
