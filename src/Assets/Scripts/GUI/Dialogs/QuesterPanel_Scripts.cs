/*
 * Runs a scripted conversation with a quest-giving NPC. Each player choice adds the player's line
 * and the NPC's reply to one growing rich-text transcript in t_mestext, and shows or hides answer
 * buttons. rStart must run first: it fills the labels and sets NameNpc, which every NPC line uses.
 * Asking for work generates three offers into TaskArray, and accepting one stores it in the first
 * free slot of Loader.msc.ArrayMyTask. Handing in lists the stored tasks that return to this NPC,
 * then either removes the needed items and pays a reward, or abandons the task. DestroyPanel puts
 * Time.timeScale back from Loader.lngc.TimScale and removes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuesterPanel_Scripts : MonoBehaviour
{
	public GameObject InformerQuestNpc;

	public GameObject SquadeInformer;

	public Text t_mestext;

	public Text t_goodbay;

	public Text t_needwork;

	public Text t_hello;

	public Text t_name_ques;

	public Text t_complete_task;

	public Text t_i_true;

	public Text t_i_false;

	public Image Ic_Npc;

	public string NameNpc;

	public GameObject[] array_btn_getTask;

	public GameObject Prefab_CompleteTask;

	public GameObject Scroll_my_task;

	/// <summary>
	/// Index into TaskArray of the offer the player picked; 999 until I_say_i_accept_task sets it.
	/// </summary>
	private int IselectTaskid = 999;

	/// <summary>
	/// Slot in Loader.msc.ArrayMyTask being handed in; set by Press_to_my_task and reset to 999
	/// after a successful hand-in.
	/// </summary>
	private int Iselectmytaskid = 999;

	/// <summary>
	/// Indexed by the ArrayMyTask slot, not by display order, so Press_to_my_task can look up a
	/// button by slot number; slots without a matching task have no entry written.
	/// </summary>
	public GameObject[] MyTaskBtn = new GameObject[10];

	/// <summary>
	/// Holds the three offers from LoadHavenTask, one per getTask button; IselectTaskid picks which
	/// one is stored in ArrayMyTask.
	/// </summary>
	private Task_Svcls[] TaskArray = new Task_Svcls[3];

	/// <summary>
	/// The header under the NPC name shows the NPC group's name when the NPC has one; otherwise it
	/// shows generic text 304.
	/// </summary>
	public void rStart(Sprite IconNps = null, string NameNpcget = "")
	{
		Loader.lngc.Pause();
		Ic_Npc.sprite = IconNps;
		NameNpc = NameNpcget;
		string text = Loader.lngc.EventsText[304];
		// A dGp_npc of 999 means the NPC belongs to no group, and the same check appears in
		// ReturnReward and Press_i_false.
		if (InformerQuestNpc.GetComponent<QuestNpc_Scripts>().dGp_npc != 999)
		{
			text = Loader.lngc.EventsText[305] + " " + Loader.msc.AllGC[InformerQuestNpc.GetComponent<QuestNpc_Scripts>().dGp_npc].GetComponent<Groups_Scripts>().Name_Groups;
		}
		t_hello.text = Loader.lngc.EventsText[186];
		t_complete_task.text = Loader.lngc.EventsText[185];
		t_needwork.text = Loader.lngc.EventsText[184];
		t_i_true.text = Loader.lngc.EventsText[189];
		t_i_false.text = Loader.lngc.EventsText[190];
		t_goodbay.text = Loader.lngc.EventsText[46];
		t_mestext.text = "<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[249];
		t_name_ques.text = "<size=9><color=orange>" + NameNpc + "</color></size>\n<size=7>" + text + "</size>";
	}

	public void I_say_Hello()
	{
		t_hello.gameObject.SetActive(value: false);
		// The player's line reuses the hello button's own label, so the transcript matches what
		// was clicked.
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_hello.text;
		Qst_say_why_need();
	}

	/// <summary>
	/// The work request is always offered, but the hand-in option appears only if some stored task
	/// has an NpcReturnId equal to this NPC's Id_Npc.
	/// </summary>
	private void Qst_say_why_need()
	{
		t_complete_task.gameObject.SetActive(value: false);
		t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[234];
		t_needwork.gameObject.SetActive(value: true);
		for (int i = 0; i < Loader.msc.ArrayMyTask.Length; i++)
		{
			if (Loader.msc.ArrayMyTask[i].NpcReturnId == InformerQuestNpc.GetComponent<QuestNpc_Scripts>().Id_Npc)
			{
				t_complete_task.gameObject.SetActive(value: true);
				break;
			}
		}
	}

	public void I_Say_NeedWork()
	{
		// The label is appended before the buttons are hidden, and both menu choices are hidden so
		// that neither can be picked twice.
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_needwork.text;
		t_needwork.gameObject.SetActive(value: false);
		t_complete_task.gameObject.SetActive(value: false);
		Qst_say_for_work();
	}

	public void Qst_say_for_work()
	{
		// Each LoadHavenTask call creates a fresh offer and shows its button, so calling this
		// again replaces all three offers.
		t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[194] + "\n\n<color=orange>1. </color>" + LoadHavenTask(0) + "\n\n<color=orange>2. </color>" + LoadHavenTask(1) + "\n\n<color=orange>3. </color>" + LoadHavenTask(2);
	}

	/// <summary>
	/// Creates a task for this NPC, stamps it with the current sector and the NPC's group, and
	/// labels button Ids with the task name. It returns the name plus reward; for a MoneyReward of
	/// 500 the result is the orange name, text 192, then "500 RUB. ".
	/// </summary>
	private string LoadHavenTask(int Ids = 0)
	{
		TaskArray[Ids] = MainMethods_Scripts.GetNewTask(InformerQuestNpc.GetComponent<QuestNpc_Scripts>().Id_Npc);
		TaskArray[Ids].SectorId = Loader.lngc.IdSector;
		TaskArray[Ids].NpcGroupId = InformerQuestNpc.GetComponent<QuestNpc_Scripts>().dGp_npc;
		string rewardText = Loader.lngc.EventsText[192] + " " + TaskArray[Ids].MoneyReward + " RUB. ";
		string taskName = "<color=orange>" + Loader.msc.GetTaskName(TaskArray[Ids]) + "</color>";
		array_btn_getTask[Ids].GetComponent<Text>().text = "<Color=silver>" + Loader.lngc.EventsText[187] + "</color> '" + taskName + "'";
		array_btn_getTask[Ids].SetActive(value: true);
		return taskName + " " + rewardText;
	}

	public void I_say_i_accept_task(int IdTask = 0)
	{
		// IdTask is 0 to 2 and comes from the clicked button; all three buttons are hidden at once
		// so only one offer can be accepted per listing.
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + array_btn_getTask[IdTask].GetComponent<Text>().text;
		array_btn_getTask[0].SetActive(value: false);
		array_btn_getTask[1].SetActive(value: false);
		array_btn_getTask[2].SetActive(value: false);
		IselectTaskid = IdTask;
		Qst_answer_me_from_task();
	}

	public void Qst_answer_me_from_task()
	{
		int freeSlot = -1;
		for (int i = 0; i < Loader.msc.ArrayMyTask.Length; i++)
		{
			if (Loader.msc.ArrayMyTask[i].clsTask == 999)
			{
				freeSlot = i;
				break;
			}
		}
		if (freeSlot >= 0)
		{
			t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[250];
			Loader.msc.ArrayMyTask[freeSlot] = TaskArray[IselectTaskid];
		}
		else
		{
			t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[251];
		}
	}

	public void i_say_complete_work()
	{
		// All menu buttons are hidden because the conversation now continues through the task list
		// or the confirm buttons.
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_complete_task.text;
		t_hello.gameObject.SetActive(value: false);
		t_needwork.gameObject.SetActive(value: false);
		t_complete_task.gameObject.SetActive(value: false);
		Qst_answer_me_from_completed();
	}

	private void Qst_answer_me_from_completed()
	{
		t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[252];
		// Buttons go down in 30-unit steps from -5. With three matches they sit at -5, -35 and
		// -65, posY ends at -95, and the content height becomes 95.
		float posY = -5f;
		int taskCount = 0;
		// Clears buttons from an earlier listing so that repeated hand-in requests do not stack
		// copies.
		foreach (GameObject btn in MyTaskBtn)
		{
			UnityEngine.Object.Destroy(btn);
		}
		for (int j = 0; j < Loader.msc.ArrayMyTask.Length; j++)
		{
			// Only occupied slots (clsTask not 999) that return to this NPC get a button.
			if (Loader.msc.ArrayMyTask[j].clsTask != 999 && Loader.msc.ArrayMyTask[j].NpcReturnId == InformerQuestNpc.GetComponent<QuestNpc_Scripts>().Id_Npc)
			{
				GameObject NewTask = UnityEngine.Object.Instantiate(Prefab_CompleteTask);
				// The object name carries the slot index, which the click listener parses back to
				// call Press_to_my_task for that slot.
				NewTask.name = string.Empty + j;
				// Each clone is parented next to the template inside the same scroll content; the
				// template itself stays as the model.
				NewTask.transform.SetParent(Prefab_CompleteTask.transform.parent);
				NewTask.transform.localScale = new Vector3(1f, 1f, 1f);
				NewTask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, posY);
				posY -= 30f;
				NewTask.GetComponent<Text>().text = Loader.msc.GetTaskName(Loader.msc.ArrayMyTask[j]);
				NewTask.GetComponent<Button>().onClick.AddListener(delegate
				{
					Press_to_my_task(int.Parse(NewTask.name));
				});
				MyTaskBtn[j] = NewTask;
				NewTask.SetActive(value: true);
				taskCount++;
			}
		}
		// The scroll list is shown only when at least one task matched; the content height then
		// fits the last button.
		if (taskCount > 0)
		{
			Prefab_CompleteTask.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(Prefab_CompleteTask.transform.parent.GetComponent<RectTransform>().sizeDelta.x, Mathf.Abs(posY));
			Scroll_my_task.SetActive(value: true);
		}
		else
		{
			Scroll_my_task.SetActive(value: false);
		}
	}

	public void Press_to_my_task(int IdtaskinMsc = 0)
	{
		// A destroyed or missing squad object tests false here, so the panel reports the problem
		// and closes instead of checking a mission without a squad.
		if (!SquadeInformer)
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76]);
			DestroyPanel();
			return;
		}
		Iselectmytaskid = IdtaskinMsc;
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + Loader.lngc.EventsText[188] + " " + MyTaskBtn[IdtaskinMsc].GetComponent<Text>().text;
		// Refusing is always possible. The confirm button appears only when CheckMissionTocomplete
		// accepts the squad; otherwise the goodbye label changes to text 191.
		t_i_false.gameObject.SetActive(value: true);
		if (Loader.msc.CheckMissionTocomplete(Loader.msc.ArrayMyTask[IdtaskinMsc], SquadeInformer))
		{
			t_i_true.gameObject.SetActive(value: true);
		}
		else
		{
			t_goodbay.text = Loader.lngc.EventsText[191];
		}
		Scroll_my_task.SetActive(value: false);
	}

	public void Press_i_true()
	{
		if (!SquadeInformer)
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76]);
			DestroyPanel();
		}
		else if (Loader.msc.DeleteitemfromSquade(SquadeInformer, Loader.msc.ArrayMyTask[Iselectmytaskid].CountNeedItem, Loader.msc.ArrayMyTask[Iselectmytaskid].IdNeedItem, Loader.msc.ArrayMyTask[Iselectmytaskid].TagNeedItem))
		{
			// The reward is paid before the slot is overwritten, because ReturnReward reads
			// MoneyReward and NpcGroupId from the task.
			ReturnReward(Loader.msc.ArrayMyTask[Iselectmytaskid]);
			Loader.msc.ArrayMyTask[Iselectmytaskid] = new Task_Svcls();
			t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_i_true.text;
			t_i_false.gameObject.SetActive(value: false);
			t_i_true.gameObject.SetActive(value: false);
			Iselectmytaskid = 999;
			Qst_answer_for_true();
		}
	}

	/// <summary>
	/// Money and experience go to the player's group (Loader.lngc.IdGroup). If the task's NPC had a
	/// group, both relation directions rise by the same random amount from 10 to 49, because
	/// Random.Range with ints excludes the upper bound. Influence and experience always add a fixed
	/// 50, and the completed-mission counter goes up by one.
	/// </summary>
	private void ReturnReward(Task_Svcls Task)
	{
		Loader.msc.AddMoney(Task.MoneyReward, Loader.lngc.IdGroup);
		if (Task.NpcGroupId != 999)
		{
			int relationBonus = UnityEngine.Random.Range(10, 50);
			Loader.msc.AllGC[Loader.lngc.IdGroup].GetComponent<Groups_Scripts>().Relative[Task.NpcGroupId] += relationBonus;
			Loader.msc.AllGC[Task.NpcGroupId].GetComponent<Groups_Scripts>().Relative[Loader.lngc.IdGroup] += relationBonus;
		}
		Loader.msc.AddInf(50);
		Loader.msc.AddExp(50, Loader.lngc.IdGroup);
		Loader.msc.other_mission_complete++;
	}

	public void Qst_answer_for_true()
	{
		t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[235];
		t_mestext.text += "\n\n<color=orange><size=6>" + Loader.lngc.EventsText[236] + "</size></color>\n";
		t_mestext.text += "<color=orange><size=6>" + Loader.lngc.EventsText[237] + "</size></color>\n";
	}

	/// <summary>
	/// Abandons the selected task. The penalty uses this NPC's current group, not the task's
	/// NpcGroupId, and applies only when that group exists and is not the player's own.
	/// </summary>
	public void Press_i_false()
	{
		if (!SquadeInformer)
		{
			Loader.msc.show_panel_message(Loader.lngc.EventsText[9], Loader.lngc.EventsText[76]);
			DestroyPanel();
			return;
		}
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_i_false.text;
		t_i_false.gameObject.SetActive(value: false);
		t_i_true.gameObject.SetActive(value: false);
		// Puts back the default goodbye label, which Press_to_my_task may have replaced.
		t_goodbay.text = Loader.lngc.EventsText[46];
		int dGp_npc = InformerQuestNpc.GetComponent<QuestNpc_Scripts>().dGp_npc;
		if (dGp_npc != 999 && dGp_npc != Loader.lngc.IdGroup)
		{
			int relation = Loader.msc.AllGC[Loader.lngc.IdGroup].GetComponent<Groups_Scripts>().Relative[dGp_npc];
			// The relation must be above 30, and both directions drop by 25. A relation of 40
			// becomes 15, while a relation of exactly 30 is left unchanged.
			if (relation > 30)
			{
				Loader.msc.AllGC[Loader.lngc.IdGroup].GetComponent<Groups_Scripts>().Relative[dGp_npc] -= 25;
				Loader.msc.AllGC[dGp_npc].GetComponent<Groups_Scripts>().Relative[Loader.lngc.IdGroup] -= 25;
			}
		}
		Loader.msc.ArrayMyTask[Iselectmytaskid] = new Task_Svcls();
		Qst_answer_for_false();
	}

	public void Qst_answer_for_false()
	{
		t_mestext.text += "\n\n<color=orange><size=9>" + NameNpc + "</size></color>\n" + Loader.lngc.EventsText[238];
		t_mestext.text += "\n\n<color=orange><size=6>" + Loader.lngc.EventsText[239] + "</size></color>\n";
	}

	public void Press_GoodBye()
	{
		// Hides every answer control before the panel is destroyed, so no button stays clickable
		// during the same frame.
		t_mestext.text += "\n\n<color=orange><size=9>" + Loader.lngc.EventsText[27] + "</size></color>\n" + t_goodbay.text;
		t_goodbay.gameObject.SetActive(value: false);
		array_btn_getTask[0].SetActive(value: false);
		array_btn_getTask[1].SetActive(value: false);
		array_btn_getTask[2].SetActive(value: false);
		t_hello.gameObject.SetActive(value: false);
		t_needwork.gameObject.SetActive(value: false);
		t_complete_task.gameObject.SetActive(value: false);
		t_i_false.gameObject.SetActive(value: false);
		t_i_true.gameObject.SetActive(value: false);
		Scroll_my_task.SetActive(value: false);
		DestroyPanel();
	}

	public void DestroyPanel()
	{
		// Undoes the pause from rStart; the missing-squad branches also end here.
		Time.timeScale = Loader.lngc.TimScale;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
