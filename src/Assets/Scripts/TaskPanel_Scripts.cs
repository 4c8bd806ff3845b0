/*
 * Fills the task panel when it starts: group name, level, experience and influence, one
 * important-task row chosen by game mode, and one row per active entry in Loader.msc.ArrayMyTask.
 * Rows are clones of two template objects, placed under the template's parent at fixed vertical
 * offsets. The countImpTask and countOtherTask counters they leave behind size the scroll
 * containers in RefreshSizes, so that call has to run after every loader.
 */
using UnityEngine;
using UnityEngine.UI;
public class TaskPanel_Scripts : MonoBehaviour
{
    public GameObject Prefab_Task;
    public GameObject Prefab_Task_other;
    public Slider sl_expirence;
    public Slider sl_influence;
    public Text t_label_important_task;
    public Text t_name_group;
    public Text t_label_expirence;
    public Text t_label_influence;
    public RectTransform rc_cnt_scroll;
    public RectTransform rc_cnt_importnt;
    public Sprite ic_war_groups;
    public Sprite ic_surv;
    public Sprite ic_fight;
    public Sprite ic_other;
    public Sprite ic_mp;
    /// <summary>
    /// Rows added to the important list; sets the height of rc_cnt_importnt.
    /// </summary>
    private int countImpTask;
    /// <summary>
    /// Starts at 1 in Load_Other_Task, so it ends one higher than the number of task rows.
    /// </summary>
    private int countOtherTask;
    private void Start()
    {
        t_label_expirence.text = (Loader.lngc.EventsText[335]).ToUpper();
        t_label_influence.text = (Loader.lngc.EventsText[198]).ToUpper();
        t_label_important_task.text = (Loader.lngc.EventsText[21]).ToUpper();
        LoadInfoGroup();
        LoadImportTasks();
        Load_Other_Task();
         RefreshSizes();
    }
    /// <summary>
    /// IdGame 1, 2 and 3 each add one row; any other value adds none and leaves countImpTask at
    /// zero.
    /// </summary>
    void LoadImportTasks()
    {
        switch (Loader.lngc.IdGame)
        {
            case 1:
                Load_Import_Wg();
                break;
            case 2:
                Load_Import_Singleplayer();
                break;
            case 3:
                Load_Import_Multiplayer();
                break;
        }
    }
    void Load_Import_Multiplayer()
    {
        GameObject New_Task = Instantiate(Prefab_Task);
        // The clone is parented next to the template, its scale is reset to 1, it is placed at y
        // -15, and it is activated explicitly at the end.
        New_Task.transform.SetParent(Prefab_Task.transform.parent);
        New_Task.transform.localScale = new Vector2(1f, 1f);
        New_Task.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15);
        string Task_Status = string.Empty;
        string Task_Text = string.Empty;
        New_Task.GetComponent<Task_Scripts>().Icon_task.sprite = ic_mp;
        Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
        Task_Text = ("<color=orange>" + Loader.lngc.EventsText[261] + "</color> " + Task_Status + "\n<size=7>" + Loader.lngc.EventsText[262] + "</size>").ToUpper();
        New_Task.GetComponent<Task_Scripts>().t_label_task.text = Task_Text;
        countImpTask++;
        New_Task.SetActive(true);
    }
    void Load_Other_Task()
    {
        countOtherTask = 1;
        for (int i = 0; i < Loader.msc.ArrayMyTask.Length; i++)
        {
            // clsTask 999 marks an unused task entry, which is skipped.
            if (Loader.msc.ArrayMyTask[i].clsTask != 999)
            {
                string Task_Reward = Loader.lngc.EventsText[304];
                // NpcGroupId 999 keeps the generic reward text; any other value names the group
                // from GroupsName.
                if(Loader.msc.ArrayMyTask[i].NpcGroupId != 999)
                {
                    Task_Reward = Loader.lngc.EventsText[305] + " " + Loader.lngc.GroupsName[Loader.msc.ArrayMyTask[i].NpcGroupId];
                }

                GameObject New_Task = Instantiate(Prefab_Task_other);
                New_Task.transform.SetParent(Prefab_Task_other.transform.parent);
                New_Task.transform.localScale = new Vector2(1f, 1f);
                // Rows step down 35 units each: the first task lands at -30 - 35 = -65, the second
                // at -100, the third at -135.
                New_Task.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30 + (-35 * countOtherTask));
                New_Task.GetComponent<Task_Scripts>().Icon_task.sprite = ic_other;
                New_Task.GetComponent<Task_Scripts>().t_label_task.text = ("<color=orange>" + Loader.itmc.array_all_npc[Loader.msc.ArrayMyTask[i].NpcReturnId].Name + "</color> " + Task_Reward + " " + Loader.lngc.EventsText[309] + " " + Loader.lngc.SectorsName[Loader.msc.ArrayMyTask[i].SectorId] + "\n<size=7>" + Loader.msc.GetTaskName(Loader.msc.ArrayMyTask[i]) + " " + Loader.lngc.EventsText[308] + " " + Loader.msc.ArrayMyTask[i].MoneyReward + "<color=orange> RUB</color></size>").ToUpper();
                countOtherTask++;
                New_Task.SetActive(true);
            }
        }
    }
    void Load_Import_Singleplayer()
    {
        GameObject New_Task = Instantiate(Prefab_Task);
        New_Task.transform.SetParent(Prefab_Task.transform.parent);
        New_Task.transform.localScale = new Vector2(1f, 1f);
        New_Task.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15);
        string Task_Status = string.Empty;
        string Task_Text = string.Empty;
        New_Task.GetComponent<Task_Scripts>().Icon_task.sprite = ic_fight;
        // These flags are checked in sequence and each true one overwrites the text, so the last
        // set flag wins. Only SurvivePanel changes the icon, and with no flag set the row is shown
        // with empty text.
        if (Loader.lngc.BestPanel)
        {
            Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
            Task_Text = ("<color=orange>" + Loader.lngc.EventsText[92] + "</color> " + Task_Status + "\n<size=7>" + Loader.lngc.EventsText[215] + "</size>").ToUpper();
        }
        if (Loader.lngc.OperationPanel)
        {
            Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
            Task_Text = ("<color=orange>" + Loader.lngc.EventsText[90] + "</color> " + Task_Status + "\n<size=7>" + Loader.lngc.EventsText[213] + "</size>").ToUpper();
        }
        if (Loader.lngc.SurvivePanel)
        {
            Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
            Task_Text = ("<color=orange>" + Loader.lngc.EventsText[91] + "</color> " + Task_Status + "\n<size=7>" + Loader.lngc.EventsText[212] + "</size>").ToUpper();
            New_Task.GetComponent<Task_Scripts>().Icon_task.sprite = ic_surv;
        }
      
        if (Loader.lngc.TeamPanel)
        {
            Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
            Task_Text = ("<color=orange>" + Loader.lngc.EventsText[89] + "</color> " + Task_Status + "\n<size=7>" + Loader.lngc.EventsText[215] + "</size>").ToUpper();
        }
        New_Task.GetComponent<Task_Scripts>().t_label_task.text = Task_Text;
            countImpTask++;
        New_Task.SetActive(true);
    }
    void Load_Import_Wg()
    {
        string Task_Status = "<color=red>[" + Loader.lngc.EventsText[197] + "]</color>";
        // The status reads red by default and switches to green only when ThisSectorCaptured
        // equals 1.
        if (Loader.msc.ThisSectorCaptured == 1)
        {
            Task_Status = "<color=green>[" + Loader.lngc.EventsText[126] + "]</color>";
        }
        GameObject New_Task = Instantiate(Prefab_Task);
        New_Task.transform.SetParent(Prefab_Task.transform.parent);
        New_Task.transform.localScale = new Vector2(1f, 1f);
        New_Task.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15);
        New_Task.GetComponent<Task_Scripts>().Icon_task.sprite = ic_war_groups;
        New_Task.GetComponent<Task_Scripts>().t_label_task.text = ("<color=orange>" + Loader.lngc.EventsText[285] + "</color> " + Loader.lngc.SectorsName[Loader.lngc.IdSector] + " " + Task_Status +  "\n<size=7>" + Loader.lngc.EventsText[286] + "</size>").ToUpper();
        countImpTask++;
        New_Task.SetActive(true);
    }

    /// <summary>
    /// Example: one important row and two other tasks give countImpTask 1 and countOtherTask 3, so
    /// the important container becomes 45 high and the scroll content (1 + 3) * 40 = 160.
    /// </summary>
    void RefreshSizes()
    {
        rc_cnt_importnt.sizeDelta = new Vector2(rc_cnt_importnt.sizeDelta.x, countImpTask * 45);
        rc_cnt_scroll.sizeDelta = new Vector2(rc_cnt_scroll.sizeDelta.x, (countImpTask + countOtherTask) * 40);
    }
    /// <summary>
    /// The sliders take Exp and SectorInfluence as they are, so where each value lands depends on
    /// that slider's own limits.
    /// </summary>
    void LoadInfoGroup()
    {
        t_name_group.text = (Loader.lngc.EventsText[7] + " <color=orange>" + Loader.lngc.MGC.GetComponent<Groups_Scripts>().Name_Groups+"</color> " + Loader.lngc.EventsText[43] + " "+ Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup).ToUpper();
        sl_expirence.value = Loader.lngc.MGC.GetComponent<Groups_Scripts>().Exp;
        sl_influence.value = Loader.msc.SectorInfluence;
    }
}
