/*
 * Tests for the squad panels in a new campaign. Each test drives a Play session through command
 * strings: clicks, drags, waits and "Type.Method" calls. The text each p.Do returns is the screen,
 * and the assertions check that text against game state read through Loader and the player's
 * group. The helpers turn live components into those commands. Each test starts from Campaign(),
 * works on the active squads with GroupId 1, and ends with p.NoErrors().
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests;

using static Play;

/// <summary>The squad panels in a new campaign as Duty: its squad of four at the base (Local0) with a trader and a quest NPC.</summary>
public class SquadPanelTests
{
    /// <summary>
    /// Commands of the form "Script.Method" that p.Do runs as a button press; they are kept here
    /// because many tests share them.
    /// </summary>
    const string Ok = "Message_Scripts.Press_Close", Buy = "Tradeanel_Scripts.Press_Buy", Bag = "GameUI_Scripts.Press_Open_Invent",
        End = "IteractionPanel_Scripts.Destroythis", TakeAll = "PanelLoot_scripts.TakeAll";

    /// <summary>
    /// Starts campaign 1 and lets three seconds of game time pass before returning; callers own the
    /// session and dispose it with using.
    /// </summary>
    static Play Campaign()
    {
        var p = new Play();
        p.Campaign(1);
        p.Do("wait 3");
        return p;
    }

    /// <summary>
    /// Reads the player's group from Loader on every access, so money, experience and relations
    /// always come from the live component.
    /// </summary>
    static Groups_Scripts Duty => Loader.msc.MGC.GetComponent<Groups_Scripts>();
    /// <summary>
    /// Re-queried on each use, so a squad created or deactivated mid-test shows up at once; the
    /// order follows Engine.FindAll, and Squad is whichever comes first.
    /// </summary>
    static List<Squade_Scripts> Mine => Engine.FindAll<Squade_Scripts>().Where(s => s.gameObject.activeInHierarchy && s.GroupId == 1).ToList();
    static Squade_Scripts Squad => Mine[0];
    /// <summary>
    /// The w =&gt; w filter uses UnityEngine.Object's bool conversion, which skips empty or
    /// destroyed warrior slots and returns the first living fighter.
    /// </summary>
    static Warrior_Scripts First(Squade_Scripts s) => s.Warriors.First(w => w).GetComponent<Warrior_Scripts>();
    /// <summary>
    /// Example of the format: a slot with tag "Equip", id 0 and count 3 reads "Equip0x3". Slots
    /// with an empty tag are dropped, and the order follows the array.
    /// </summary>
    static string Inv(Squade_Scripts s) => Inv(s.Inventory);
    static GameObject Map(string name) => GameObject.Find(name);
    /// <summary>
    /// Puts items straight into the first squad without any panel; later tests use its bool result
    /// to see whether the item fitted.
    /// </summary>
    static void Add(string tag, int id, int count) => Loader.msc.addItemToSquade(Squad.gameObject, tag, id, count);

    /// <summary>Taps an object (`click name#n`), twice for a double tap.</summary>
    static string Tap(Play p, Component c, int times = 1)
    {
        // Several active objects can share a name, so the click needs a 1-based index among them;
        // Distinct keeps one object with many components from being counted more than once.
        var same = Engine.FindAll<Component>().Where(x => x.gameObject.activeInHierarchy && x.name == c.name).Select(x => x.gameObject).Distinct().ToList();
        // A double tap is the same "click name#n" command repeated, sent in one p.Do call.
        return p.Do(Enumerable.Repeat("click " + c.name + "#" + (same.IndexOf(c.gameObject) + 1), times).ToArray());
    }

    /// <summary>
    /// Takes the last matching active row; Last throws if no row matches, which fails the test at
    /// the lookup.
    /// </summary>
    static T Row<T>(System.Func<T, bool> which) where T : Component => Engine.FindAll<T>().Last(r => r.gameObject.activeInHierarchy && which(r));
    /// <summary>
    /// An id of -1 matches any id with the tag, so Use(p, "Weapon") takes whichever weapon row is
    /// found.
    /// </summary>
    static string Use(Play p, string tag, int id = -1) => Tap(p, Row<Inventory_Item_Scripts>(r => r.TagItem == tag && (id < 0 || r.Id == id)), 2);
    static string Select(Play p, Squade_Scripts s = null) => Tap(p, First(s ?? Squad));
    /// <summary>
    /// mine picks rows with Bstat 0, which the tests use for the squad's own goods on sale; the
    /// default, Bstat 1, is the trader's stock.
    /// </summary>
    static string Trade(Play p, string tag, int id, bool mine = false) => Tap(p, Row<Trade_Item_Scripts>(r => r.TagItem == tag && r.Id == id && r.Bstat == (mine ? 0 : 1)), 2);
    /// <summary>
    /// Opens the QUESTS entry and then sends each line as a QuesterPanel_Scripts call; the returned
    /// text joins both screens.
    /// </summary>
    static string Talk(Play p, params string[] lines) => Interact(p, "QUESTS") + p.Do(lines.Select(l => "QuesterPanel_Scripts." + l).ToArray());

    /// <summary>Opens the squad's interaction panel and taps the button labelled `button`.</summary>
    static string Interact(Play p, string button = null, Squade_Scripts s = null)
    {
        // The squad is selected first so the interaction panel lists what is near that squad.
        string screen = Select(p, s) + p.Do("GameUI_Scripts.Press_Open_Iteraction");
        // Labels are compared in upper case with Contains, so callers pass upper-case fragments
        // such as "TRADER" or "SEARCH THE BODY".
        return button == null ? screen : screen + Tap(p, Row<IteractionNpc_Scripts>(b => b.t_name_npc.text.ToUpper().Contains(button)));
    }

    /// <summary>Drags the squad to the spot and waits until its first fighter is there (it stops to shoot mutants).</summary>
    static void Go(Play p, Vector3 to, Squade_Scripts s = null)
    {
        Warrior_Scripts w = First(s ?? Squad);
        // drag needs the fighter's 1-based position among the active warriors; the target uses x
        // and z as ground coordinates.
        int n = Engine.FindAll<Warrior_Scripts>().Where(x => x.gameObject.activeInHierarchy).ToList().IndexOf(w) + 1;
        // Invariant formatting keeps '.' as the decimal separator whatever the machine's culture.
        p.Do(System.FormattableString.Invariant($"drag {w.name}#{n} {to.x} {to.z}"));
        // Polls at most 20 times with "wait 10" until the fighter is within 0.25 units of the
        // target; if it never arrives, the loop ends without failing, and later assertions show
        // the result.
        for (int i = 0; i < 20 && Vector3.Distance(w.transform.position, to) > 0.25f; i++) p.Do("wait 10");
    }

    /// <summary>A second squad of one novice, bought in the PDA and trained at the base.</summary>
    static Squade_Scripts NewSquad(Play p)
    {
        // Buys and creates the new squad through the PDA screens in this order, then closes the
        // PDA.
        p.Do("GameUI_Scripts.Press_Pda_Open", "pda_panel_Scripts.Open_Panel 1", "Pda_Warrior_Scripts#1.Prss_to_Warrior", "Pda_SquadePanel_Scripts.Prss_Button_Create_New", "pda_panel_Scripts.Press_Close_Pda");
        // The squad can take time to appear, so this waits up to 15 times two seconds for a second
        // active squad; Mine[1] throws if none came.
        for (int i = 0; i < 15 && Mine.Count < 2; i++) p.Do("wait 2");
        return Mine[1];
    }

    /// <summary>
    /// Used on squad inventories and on the warehouse profile, so both print in the same format.
    /// </summary>
    static string Inv(InventItem_Class[] items) => string.Join(",", items.Where(i => i.TagItem != "").Select(i => i.TagItem + i.Id + "x" + i.CountItems));

    /// <summary>
    /// Picks the corpse nearest the point; First throws when there are none.
    /// </summary>
    static DeathWarrior_Scripts Corpse(Vector3 at) => Engine.FindAll<DeathWarrior_Scripts>().OrderBy(d => Vector3.Distance(d.transform.position, at)).First();

    [Fact]
    public void Heal_uses_a_medkit_every_3_s_if_someone_is_hurt()
    {
        // Each test builds its own campaign and disposes it when the method ends.
        using var p = Campaign();
        // Every fighter starts at 300 health, so the whole squad counts as hurt.
        foreach (GameObject w in Squad.Warriors) w.GetComponent<Warrior_Scripts>().Health = 300;
        Select(p);
        // Two presses in a row cost only one medkit (Equip0 goes from 3 to 2), and the leader goes
        // from 300 to 450; the second press falls inside the 3 s cooldown.
        p.Do("GameUI_Scripts.Press_Heal", "GameUI_Scripts.Press_Heal");
        Assert.Equal(("Equip0x2,Equip5x2", 450), (Inv(Squad), First(Squad).Health));
        // Each 3.5 s wait passes the cooldown, yet both presses together spend one more medkit (2
        // to 1), and every fighter ends at 500 or more.
        p.Do("wait 3.5", "GameUI_Scripts.Press_Heal", "wait 3.5", "GameUI_Scripts.Press_Heal");
        Assert.Equal(("Equip0x1,Equip5x2", 500), (Inv(Squad), Squad.Warriors.Min(w => w.GetComponent<Warrior_Scripts>().Health)));
        p.NoErrors();
    }

    [Fact]
    public void Inventory_equips_uses_unequips_and_artifacts_act()
    {
        using var p = Campaign();
        // Stocks the base warehouse through the Play helper before the squad takes everything.
        Warehouse(("Weapon", 9, 1), ("Armore", 5, 1), ("Art", 0, 1));
        Select(p);
        // The second Select reopens the bag after the loot panel has closed the first one.
        p.Do(Bag, "Inventory_Scripts.Press_GetItemFromSklad", TakeAll);
        Select(p);
        p.Do(Bag);
        Warrior_Scripts leader = First(Squad);
        Assert.Contains("t_name_weapon: WEAPON <COLOR=ORANGE>" + Loader.itmc.all_weapon[9].Name.ToUpper(), Use(p, "Weapon"));
        Use(p, "Armore");
        // The leader's previous gear, Weapon13 and Armore9, comes back to the bag, while Equip0x3
        // and Equip5x2 are unchanged.
        Assert.Equal(("Equip0x3,Equip5x2,Armore9x1,Art0x1,Weapon13x1", 5), (Inv(Squad), leader.Index_Armore));
        Assert.Contains("t_art_stat: ARMOUR <COLOR=GREEN>+2</COLOR>%", Use(p, "Art"));
        // The artifact sits in artifact slot 0 and raises the leader's armour by 2 over the base
        // value of armour 5.
        Assert.Equal((0, Loader.itmc.all_armore[5].Armore + 2), (Squad.ArtArray[0], leader.Armore));
        // With an artifact in slot 1 and 5.5 s of game time, the asserted radiation is 2 and
        // hunger is 1.
        p.Do("Inventory_Scripts.Press_to_Artifact 1", "Inventory_Scripts.Press_Close_Invent", "wait 5.5");
        Assert.Equal((2, 1), (Squad.Radiation, Squad.Hunger));
        Select(p);
        // Takes the artifact out of slot 0 and unequips the weapon; Weapon9 returns to the bag
        // before Equip5 is used.
        p.Do(Bag, "Inventory_Scripts.Press_to_Artifact 0", "Inventory_Scripts.Press_To_WarWeapon");
        Use(p, "Equip", 5);
        Assert.Equal("Equip0x3,Equip5x1,Armore9x1,Art0x1,Weapon9x1,Weapon13x1", Inv(Squad));
        // After removal the slot reads 999, the weapon index reads 0, the armour effect reads 0,
        // and using Equip5 brings hunger back to 0.
        Assert.Equal((999, 0, 0, 0), (Squad.ArtArray[0], leader.Index_Weapon, leader.ef_Arm_added_removed, Squad.Hunger));
        p.NoErrors();
    }

    [Fact]
    public void A_full_bag_keeps_on_the_fighter_the_weapon_and_armour_it_has_no_slot_for()
    {
        using var p = Campaign();
        // Two starting items plus Weapon9, Armore5 and eight Equip items make twelve occupied
        // slots, the count at which a later test refuses a new item.
        Add("Weapon", 9, 2);
        Add("Armore", 5, 2);
        for (int i = 12; i < 20; i++) Add("Equip", i, 1);
        string bag = Inv(Squad);
        Warrior_Scripts leader = First(Squad);
        Select(p);
        p.Do(Bag, "Inventory_Scripts.Press_To_WarWeapon", "Inventory_Scripts.Press_To_WarArmore");
        Use(p, "Weapon");
        Use(p, "Armore");
        // The bag string is unchanged and the leader keeps Weapon13 and Armore9, so nothing moved
        // in either direction.
        Assert.Equal((bag, 13, 9), (Inv(Squad), leader.Index_Weapon, leader.Index_Armore));
        p.NoErrors();
    }

    [Fact]
    public void Renaming_shows_the_War_Content_lock()
    {
        using var p = Campaign();
        string name = Squad.PlNameSq;
        Select(p);
        string screen = p.Do(Bag, "Inventory_Scripts.Press_changeName");
        // Pressing rename while War Content is locked shows the lock message and a War Content
        // button instead of a name field.
        Assert.Contains("RENAMING REQUIRES WAR CONTENT", screen);
        Assert.Contains("t_btn_wc: WAR CONTENT", screen);
        p.Do("Message_Scripts.Press_to_show_wc");
        Assert.NotNull(p.Find<IAP.Shop_Panel_Scripts>());
        // The squad name stays the same and the "wchv" key is still absent from PlayerPrefs.
        Assert.Equal((name, false), (Squad.PlNameSq, PlayerPrefs.HasKey("wchv")));
        p.NoErrors();
    }

    [Fact]
    public void Recruiting_fills_an_empty_slot_after_the_cooldown()
    {
        using var p = Campaign();
        // The new squad has one fighter, so slot 1, its second slot, is empty and can be used for
        // recruiting.
        Squade_Scripts recruits = NewSquad(p);
        Select(p, recruits);
        Assert.Contains("t_label_rank: NOVICE", p.Do(Bag, "Inventory_Scripts.Press_To_Warrior 1"));
        // Right after the squad is created, buying a recruit is refused because of the cooldown.
        Assert.Contains("RECRUITING IS ON COOLDOWN, PLEASE WAIT", p.Do("Inventory_WarAdded_Scripts#1.Press_buy"));
        // Closes the refusal and the bag, waits 20 s, then reopens slot 1.
        p.Do(Ok, "Inventory_Scripts.Press_Close_Invent", "wait 20", Bag, "Inventory_Scripts.Press_To_Warrior 1");
        var row = Row<Inventory_WarAdded_Scripts>(r => r.IdRank == 0);
        // Money and fighter count are read just before the purchase so the test can check the
        // exact change.
        int money = Duty.money, fighters = Duty.WarriorInSector;
        // The shown price is the rank-0 fighter price plus 1500, followed by " RUB".
        Assert.Equal(Duty.ArrayWarrior[0].PriceWarrior + 1500 + " RUB", row.t_btn_buy_text.text);
        p.Do("Inventory_WarAdded_Scripts#1.Press_buy");
        Warrior_Scripts hired = recruits.Warriors[1].GetComponent<Warrior_Scripts>();
        // The hire takes the row's random name and rank 0, costs row.Price, and adds one fighter
        // to the sector.
        Assert.Equal((row.RandomName, 0, money - row.Price, fighters + 1), (hired.NameWarrior, hired.IdRank, Duty.money, Duty.WarriorInSector));
        p.NoErrors();
    }

    [Fact]
    public void Warehouse_items_go_to_the_squad_until_it_is_full()
    {
        using var p = Campaign();
        // The warehouse holds two Equip0, one Weapon1 and ten artifacts, Art0 to Art9, one each.
        Warehouse(new[] { ("Equip", 0, 2), ("Weapon", 1, 1) }.Concat(Enumerable.Range(0, 10).Select(i => ("Art", i, 1))).ToArray());
        Select(p);
        Assert.Contains("t_labelpanel: WAREHOUSE", p.Do(Bag, "Inventory_Scripts.Press_GetItemFromSklad"));
        // A double tap on the weapon row moves only that row into the bag.
        Tap(p, Row<PanelLoot_Item_scripts>(r => r.TagItem == "Weapon"), 2);
        Assert.Equal("Equip0x3,Equip5x2,Weapon1x1", Inv(Squad));
        p.Do(TakeAll);
        // Take all stacks Equip0 from 3 to 5 and fills the remaining slots with Art0 to Art8; the
        // bag then holds twelve slots.
        Assert.Equal("Equip0x5,Equip5x2,Weapon1x1," + string.Join(",", Enumerable.Range(0, 9).Select(i => "Art" + i + "x1")), Inv(Squad));
        // Art9 had no free slot and stays in the warehouse profile.
        Assert.Equal("Art9x1", Inv(Profile().ItemsArray));
        p.NoErrors();
    }

    [Fact]
    public void Interaction_lists_what_is_near_the_squad()
    {
        using var p = Campaign();
        string screen = Interact(p);
        Assert.Contains("<size=6>Trader</size>", screen);
        Assert.Contains("<size=6>Quests</size>", screen);
        Assert.Contains("t_name_npc: SEARCH THE AREA", screen);
        // Closing the panel plays GameUI's show animation again.
        Assert.Contains("[anim] GameUI(Clone): show", p.Do("IteractionPanel_Scripts.Press_Close", End));
        // 1.5 units south of Local0 is out of reach of the trader, the quest NPC and the search
        // option.
        Go(p, Map("Local0").transform.position + new Vector3(0f, 0f, -1.5f));
        Assert.Contains("t_nullabel: NOBODY AROUND", Interact(p));
        p.NoErrors();
    }

    [Fact]
    public void A_body_near_the_squad_is_looted_one_item_or_all()
    {
        using var p = Campaign();
        Vector3 at = First(Squad).transform.position;
        // One corpse lies 0.1 units from the leader and another 1.5 units away; Corpse(at) finds
        // the near one.
        Loader.msc.Create_DeathCorpse_Mutant(at + new Vector3(0.1f, 0f, 0f), 1);
        Loader.msc.Create_DeathCorpse_Mutant(at + new Vector3(1.5f, 0f, 0f), 2);
        // The near corpse gets two of its first item and a Weapon5 in its second slot, so both
        // single and bulk looting have something to take.
        Corpse(at).ArrayInvent[0].CountItems = 2;
        Corpse(at).ArrayInvent[1] = new InventItem_Class { TagItem = "Weapon", Id = 5, CountItems = 1 };
        Assert.Contains("t_labelpanel: LOOT", Interact(p, "SEARCH THE BODY"));
        // A double tap on a stack of two moves one unit (Equip13x1).
        Tap(p, Row<PanelLoot_Item_scripts>(r => r.TagItem == "Equip"), 2);
        Assert.Equal("Equip0x3,Equip5x2,Equip13x1", Inv(Squad));
        // Take all moves the rest, and End closes the interaction panel.
        p.Do(TakeAll, End);
        Assert.Equal("Equip0x3,Equip5x2,Equip13x2,Weapon5x1", Inv(Squad));
        // Once emptied, the body is no longer offered as an interaction.
        Assert.DoesNotContain("SEARCH THE BODY", Interact(p));
        p.NoErrors();
    }

    [Fact]
    public void Trade_buys_sells_and_refuses_unpaid_or_locked_goods()
    {
        using var p = Campaign();
        int m = Duty.money;
        Assert.Contains("t_label_percentprice: NO DISCOUNT", Interact(p, "TRADER"));
        Assert.Contains("t_sb_price: Price: 3000", Trade(p, "Equip", 10));
        // Trace: Equip10 costs 3000, so the money shown becomes m - 3000.
        Assert.Contains($"t_money: {m - 3000} <color=orange>RUB</color>", p.Do(Buy));
        // Selling the squad's Equip5 is priced at 50, so after the sale the net change is m -
        // 2950.
        Assert.Contains("t_sb_price: Price: 50", Trade(p, "Equip", 5, true));
        p.Do("Tradeanel_Scripts.Press_Sale");
        Trade(p, "Weapon", 9);
        // Ten Weapon9 cost more than the group has, so the purchase is refused.
        Assert.Contains("NOT ENOUGH MONEY", p.Do("set SlidercountItems 10", Buy));
        p.Do(Ok, "Tradeanel_Scripts.Press_Show_hidden");
        // Hidden goods include Weapon13, which needs group level 3, and buying it is refused.
        Assert.Contains("t_valid_info: REQUIRED LEVEL 3", Trade(p, "Weapon", 13));
        Assert.Contains("YOUR GROUP LEVEL IS TOO LOW TO BUY THIS", p.Do(Buy));
        // Only the Equip10 purchase and the one Equip5 sale changed the bag and the money.
        Assert.Equal(("Equip0x3,Equip5x1,Equip10x1", m - 2950), (Inv(Squad), Duty.money));
        Assert.Contains("[anim] GameUI(Clone): show", p.Do(Ok, "Tradeanel_Scripts.Press_Close"));
        p.NoErrors();
    }

    [Fact]
    public void Two_own_squads_side_by_side_exchange_items()
    {
        using var p = Campaign();
        Squade_Scripts other = NewSquad(p);
        // The exchange panel is offered only while the second squad stands next to the first, and
        // it shows that squad's name.
        Assert.Contains("t_2_label: " + other.PlNameSq.ToUpper(), Interact(p, "EXCHANGE"));
        Tap(p, Row<exchange_panel_item_scripts>(r => r.id_sq == 1 && r.TagItems == "Equip" && r.IdItm == 0), 2);
        Tap(p, Row<exchange_panel_item_scripts>(r => r.id_sq == 2 && r.TagItems == "Equip" && r.IdItm == 5), 2);
        // Each double tap moves one unit across: Squad goes from Equip0x3 and Equip5x2 to 2 and 3,
        // and the other goes from the same start to 4 and 1.
        Assert.Equal(("Equip0x2,Equip5x3", "Equip0x4,Equip5x1"), (Inv(Squad), Inv(other)));
        p.Do("exchange_panel_scripts.press_close_panel");
        // Moving the other squad away removes the EXCHANGE option.
        Go(p, Map("Local0").transform.position + new Vector3(0f, 0f, -1.5f), other);
        Assert.DoesNotContain("EXCHANGE", Interact(p));
        p.NoErrors();
    }

    /// <summary>
    /// Calls Find_True up to 60 times until the text contains the marker; it returns all the
    /// screens joined, so assertions can see any step.
    /// </summary>
    static string Search(Play p, string until)
    {
        string screen = "";
        for (int i = 0; i < 60 && !screen.Contains(until); i++) screen += p.Do("Search_sercret_panel_Scripts.Find_True");
        return screen;
    }

    [Fact]
    public void A_location_stash_is_found_by_searching()
    {
        using var p = Campaign();
        Interact(p, "SEARCH THE AREA");
        // Searching at the base finds nothing.
        Assert.Contains("t_status_find: NOTHING FOUND", Search(p, "NOTHING FOUND"));
        p.Do("Search_sercret_panel_Scripts.Prss_Ok", End);
        // Local7 has a hidden stash, so the search is repeated there.
        Go(p, Map("Local7").transform.position);
        Assert.Contains("t_label_panel: SEARCHING", Interact(p, "SEARCH THE AREA"));
        Assert.Contains("t_btn_ok: OPEN", Search(p, "STASH FOUND!"));
        int exp = Duty.Exp;
        // OPEN leads straight to a loot panel with the stash contents.
        Assert.Contains("t_labelpanel: LOOT", p.Do("Search_sercret_panel_Scripts.Prss_Ok", End));
        p.Do(TakeAll);
        Assert.Equal("Equip0x3,Equip5x2,Weapon9x1,Equip1x3,Art2x1", Inv(Squad));
        // Taking the stash empties the location's secret list, so it cannot be found twice.
        Assert.Empty(Map("Local7").GetComponent<Local_Scripts>().array_Secret);
        // The experience gained is checked as a range, 5 to 19, not an exact number.
        Assert.InRange(Duty.Exp - exp, 5, 19);
        p.NoErrors();
    }

    [Fact]
    public void A_detector_at_an_anomaly_finds_artifacts_and_rads()
    {
        using var p = Campaign();
        Interact(p, "TRADER");
        // Buys the Equip10 detector and uses it from the bag.
        Trade(p, "Equip", 10);
        p.Do(Buy, "Tradeanel_Scripts.Press_Close", Bag);
        Use(p, "Equip", 10);
        // Away from any anomaly, the detector reports that none is nearby.
        Assert.Contains("No anomaly nearby", p.Do("wait 8.5"));
        p.Do("FindArt_Scripts.Destroyedfinder");
        GameObject anomaly = Map("Anomaly7");
        Go(p, anomaly.transform.position);
        Interact(p, "SEARCH FOR ARTIFACTS");
        // Over 29 s at Anomaly7 the detector reports two artifacts and then that the anomaly is
        // empty.
        string screen = p.Do(End, "wait 29");
        Assert.Equal(2, screen.Split("Artifact found:").Length - 1);
        Assert.Contains("The anomaly is empty", screen);
        // Both artifacts are in the bag, the anomaly's count is 0, and the squad took radiation
        // while searching.
        Assert.Equal((2, 0), (Squad.Inventory.Where(i => i.TagItem == "Art").Sum(i => i.CountItems), anomaly.GetComponent<Anomalies_Scripts>().ArtHave));
        Assert.True(Squad.Radiation > 0);
        p.Do("FindArt_Scripts.Destroyedfinder");
        p.NoErrors();
    }

    [Fact]
    public void A_task_is_handed_in_once_the_squad_has_its_items()
    {
        using var p = Campaign();
        Assert.Contains("btn_getTask2: <Color=silver>I'll take it:</color>", Talk(p, "I_say_Hello", "I_Say_NeedWork"));
        Assert.Contains("Deal. Come back when it's done.", p.Do("QuesterPanel_Scripts.I_say_i_accept_task 0", "QuesterPanel_Scripts.Press_GoodBye"));
        Task_Svcls task = Loader.msc.ArrayMyTask[0];
        // The accepted task is listed under index 0 when the squad reports back.
        Assert.Contains("0: " + Loader.msc.GetTaskName(task), Talk(p, "I_say_Hello", "i_say_complete_work"));
        Assert.Contains("t_goodbay: I'll be back", p.Do("click 0"));
        // Without the needed items the confirm button stays hidden and the NPC answers with a
        // goodbye.
        Assert.False(p.Find<QuesterPanel_Scripts>().t_i_true.gameObject.activeSelf);
        p.Do("QuesterPanel_Scripts.Press_GoodBye");
        // One more item than asked is added, so one unit should be left after hand-in (checked at
        // the end of this test).
        Add(task.TagNeedItem, task.IdNeedItem, task.CountNeedItem + 1);
        int money = Duty.money;
        Talk(p, "I_say_Hello", "i_say_complete_work");
        Assert.Contains("Thanks, here is your reward.", p.Do("click 0", "QuesterPanel_Scripts.Press_i_true"));
        // The reward is paid, the task slot reads 999 and the completed-mission counter is 1.
        Assert.Equal((money + task.MoneyReward, 999, 1), (Duty.money, Loader.msc.ArrayMyTask[0].clsTask, Loader.msc.other_mission_complete));
        Assert.Contains(task.TagNeedItem + task.IdNeedItem + "x1", Inv(Squad));
        p.NoErrors();
    }

    [Fact]
    public void Tasks_ask_for_mutant_parts_or_artifacts()
    {
        using var p = Campaign();
        // Tasks are random, so eight are accepted to get a spread of item types.
        for (int i = 0; i < 8; i++) Talk(p, "I_say_Hello", "I_Say_NeedWork", "I_say_i_accept_task 0", "Press_GoodBye");
        int[] parts = Loader.itmc.array_all_mutant.Select(m => m.IdEquip).ToArray();
        Assert.Contains(Loader.msc.ArrayMyTask, t => t.TagNeedItem == "Art");
        // Every task that asks for Equip must name an id from the mutant part table.
        Assert.All(Loader.msc.ArrayMyTask.Where(t => t.TagNeedItem == "Equip"), t => Assert.Contains(t.IdNeedItem, parts));
        p.NoErrors();
    }

    [Theory]
    [InlineData("click 0")]
    [InlineData("QuesterPanel_Scripts.Press_i_true")]
    [InlineData("QuesterPanel_Scripts.Press_i_false")]
    public void A_task_answer_once_the_squad_is_gone_closes_the_dialog_and_time_runs(string answer)
    {
        using var p = Campaign();
        Talk(p, "I_say_Hello", "I_Say_NeedWork", "I_say_i_accept_task 0", "Press_GoodBye");
        Task_Svcls task = Loader.msc.ArrayMyTask[0];
        Add(task.TagNeedItem, task.IdNeedItem, task.CountNeedItem);
        // The fighters are listed before they die, because dead ones may leave Warriors.
        List<Warrior_Scripts> fighters = Squad.Warriors.Where(w => w).Select(w => w.GetComponent<Warrior_Scripts>()).ToList();
        Talk(p, "I_say_Hello", "i_say_complete_work");
        // For the two button answers, "click 0" first picks the task so the buttons exist.
        if (answer != "click 0") p.Do("click 0");
        // Kills the whole squad while the dialog is open; "wait 0" lets one step pass so the game
        // can notice.
        foreach (Warrior_Scripts w in fighters) { w.Health = 0; w.CheckHealth(); }
        p.Do("wait 0");
        Assert.Contains("THE SQUAD NO LONGER EXISTS", p.Do(answer));
        // The cast to bool uses Unity's null check, so a destroyed panel reads false; the time
        // scale must be back at the language setting's value, not frozen by the dialog.
        Assert.Equal((false, (float)Loader.lngc.TimScale), ((bool)p.Find<QuesterPanel_Scripts>(), Time.timeScale));
        p.NoErrors();
    }

    [Fact]
    public void Prices_sale_percent_artifact_bonus_relation_discount()
    {
        using var p = Campaign();
        Loader.msc.up_sale_percent = 20;
        Loader.msc.up_art_price = 25;
        Add("Art", 1, 1);
        Interact(p, "TRADER");
        // With the sale upgrade at 20 and the artifact bonus at 25, the asserted sell prices are
        // 70 for Equip5 and 7500 for Art1.
        Assert.Contains("t_sb_price: Price: 70", Trade(p, "Equip", 5, true));
        Assert.Contains("t_sb_price: Price: 7500", Trade(p, "Art", 1, true));
        Assert.Contains("t_sb_price: Price: 600", Trade(p, "Equip", 0));
        p.Do("Tradeanel_Scripts.Press_Close");
        // Putting the trader in group 4 gives a 10% discount: Equip0 goes from 600 to 540.
        Map("Trader0").GetComponent<Trader_Scripts>().dGp_npc = 4;
        Assert.Contains("t_label_percentprice: DISCOUNT 10%", Interact(p, "TRADER"));
        Assert.Contains("t_sb_price: Price: 540", Trade(p, "Equip", 0));
        p.Do("Tradeanel_Scripts.Press_Close");
        // Raising group 4's relation to group 1 to 501 raises the discount to 25%: 600 becomes
        // 450.
        Loader.msc.AllGC[4].GetComponent<Groups_Scripts>().Relative[1] = 501;
        Assert.Contains("t_label_percentprice: DISCOUNT 25%", Interact(p, "TRADER"));
        Assert.Contains("t_sb_price: Price: 450", Trade(p, "Equip", 0));
        p.NoErrors();
    }

    [Fact]
    public void A_full_bag_stacks_but_takes_nothing_new_and_unpaid()
    {
        using var p = Campaign();
        int m = Duty.money;
        // Equip12 to Equip21 fill the bag to twelve slots, so Equip22 is refused.
        for (int i = 12; i < 22; i++) Add("Equip", i, 1);
        Assert.False(Loader.msc.addItemToSquade(Squad.gameObject, "Equip", 22, 1));
        Interact(p, "TRADER");
        Trade(p, "Equip", 10);
        // Buying Equip10, which has no slot, leaves the money unchanged.
        p.Do(Buy);
        Assert.Equal(m, Duty.money);
        Trade(p, "Equip", 0);
        // Two Equip0 still stack onto the existing slot: the count goes from 3 to 5 and the cost
        // is 2 × 600 = 1200.
        p.Do("set SlidercountItems 2", Buy);
        Assert.Equal((m - 1200, 5, 12), (Duty.money, Squad.Inventory[0].CountItems, Squad.Inventory.Count(i => i.TagItem != "")));
        Assert.DoesNotContain("Equip10", Inv(Squad));
        p.NoErrors();
    }

    [Fact]
    public void Tasks_reward_money_relation_influence_xp_abandon_costs()
    {
        using var p = Campaign();
        Map("Quester0").GetComponent<QuestNpc_Scripts>().dGp_npc = 4;
        // rel is the live array, so later reads see the changes made by the task.
        int[] rel = Loader.msc.AllGC[4].GetComponent<Groups_Scripts>().Relative;
        Talk(p, "I_say_Hello", "I_Say_NeedWork", "I_say_i_accept_task 0", "Press_GoodBye");
        Task_Svcls task = Loader.msc.ArrayMyTask[0];
        Add(task.TagNeedItem, task.IdNeedItem, task.CountNeedItem);
        int money = Duty.money, exp = Duty.Exp, inf = Loader.msc.SectorInfluence, before = rel[1];
        Talk(p, "I_say_Hello", "i_say_complete_work");
        p.Do("click 0", "QuesterPanel_Scripts.Press_i_true");
        // Hand-in pays the task reward and adds 50 experience and 50 sector influence.
        Assert.Equal((money + task.MoneyReward, exp + 50, inf + 50, 4), (Duty.money, Duty.Exp, Loader.msc.SectorInfluence, task.NpcGroupId));
        Assert.InRange(rel[1] - before, 10, 49);
        // The relation change is mirrored in the player's group at index 4.
        Assert.Equal(rel[1], Duty.Relative[4]);
        Assert.DoesNotContain(task.TagNeedItem + task.IdNeedItem, Inv(Squad));
        before = rel[1];
        Talk(p, "I_say_Hello", "I_Say_NeedWork", "I_say_i_accept_task 2", "Press_GoodBye");
        Talk(p, "I_say_Hello", "i_say_complete_work");
        Assert.Contains("Relations worsened", p.Do("click 0", "QuesterPanel_Scripts.Press_i_false", "QuesterPanel_Scripts.Press_GoodBye"));
        // Abandoning task 2 lowers relations by exactly 25 and frees its slot (999).
        Assert.Equal((before - 25, 999), (rel[1], Loader.msc.ArrayMyTask[0].clsTask));
        // Ten open tasks fill every slot, so a new one is refused.
        for (int i = 0; i < 10; i++) Loader.msc.ArrayMyTask[i] = new Task_Svcls { clsTask = 0, NpcReturnId = 9 };
        Assert.Contains("You already have too many jobs.", Talk(p, "I_say_Hello", "I_Say_NeedWork", "I_say_i_accept_task 1"));
        p.NoErrors();
    }

    [Fact]
    public void Refusals_fighter_cap_cooldown_money_and_War_Content()
    {
        using var p = Campaign();
        // Kills fighter 3 and waits, so slot 3 is free for recruiting.
        Squad.Warriors[3].GetComponent<Warrior_Scripts>().Health = 0;
        Squad.Warriors[3].GetComponent<Warrior_Scripts>().CheckHealth();
        p.Do("wait 24");
        // Filling the sector to its cap triggers the fighter-limit refusal.
        Duty.WarriorInSector = Duty.MaxWarriorInSector;
        Select(p);
        p.Do(Bag, "Inventory_Scripts.Press_To_Warrior 3");
        Assert.Contains("FIGHTER LIMIT FOR THIS SECTOR REACHED", p.Do("Inventory_WarAdded_Scripts#1.Press_buy"));
        Assert.Contains("FIGHTER LIMIT FOR THIS SECTOR REACHED", p.Do(Ok, "Inventory_WarAdded_Scripts#1.Press_buy")); // a refusal starts no cooldown
        // After the cap is lowered again, only money should block the hire; 1000 is not enough.
        p.Do(Ok, "Inventory_Scripts.Press_Close_Invent", "wait 26");
        Duty.WarriorInSector = 3;
        Duty.money = 1000;
        Select(p);
        p.Do(Bag, "Inventory_Scripts.Press_To_Warrior 3");
        Assert.Contains("NOT ENOUGH MONEY", p.Do("Inventory_WarAdded_Scripts#1.Press_buy"));
        p.Do(Ok, "Inventory_Scripts.Press_Close_Invent");
        Interact(p, "TRADER");
        p.Do("Tradeanel_Scripts.Press_Show_hidden");
        // Weapon7 needs both War Content and level 3, and the message names both.
        Assert.Contains("t_valid_info: WAR CONTENT ONLY / REQUIRED LEVEL 3", Trade(p, "Weapon", 7));
        Assert.Contains("REQUIRES WAR CONTENT AND A HIGHER GROUP LEVEL", p.Do(Buy));
        // No refusal spent money or added a fighter.
        Assert.Equal((1000, 3), (Duty.money, Squad.Warriors.Count(w => w)));
        p.NoErrors();
    }
}
