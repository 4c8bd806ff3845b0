/*
 * Builds each sector scene from the tables in SectorData and, on first use, the shared prefabs
 * that the scene's Loader and MainScript are handed. Sector lays out the camera, map, locations,
 * roads, anomalies and NPCs, then creates the Loader and assigns it the Sectors properties. Each
 * property builds its prefab once, keeps it in a static field and returns that same object to
 * every later sector. Positions are map units on the X–Z plane, while the map's children are
 * scaled by Px, 100 pixels a map unit, so pixel sizes such as collider radii shrink to units. The
 * Build methods nest panels with Ui helpers and the local Template, Button and Slider helpers,
 * then null some references after Ui.Fill.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// A sector scene (index 1..18): the Loader, the camera and the map (locations, roads, anomalies, NPCs) on the X–Z plane
        /// (y = 0, every container at the origin, so anchored and world positions agree in x).
        /// </summary>
        static void Sector(int index)
        {
            // Scene indices run 1..18 and data rows 0..17: scene 5 gives id 4, so Bases row {1,
            // 2}, Roads row {1, 5, 7} and the sprite sector4.
            int id = index - 1;
            GameObject cam = Camera("Main Camera");
            // Ten units above the map plane. orthographicSize 2.5 is half the view's height in
            // world units, so about 5 units of the map, which spans x −5..5 and z −4.5..4, show at
            // once.
            cam.transform.position = new Vector3(0f, 10f, 0f);
            cam.GetComponent<Camera>().orthographicSize = 2.5f;
            Camera_Scroll_Scr scroll = Ui.Add<Camera_Scroll_Scr>(cam);
            // The scroll script starts following from the camera's own position.
            scroll.PositionFollow = cam.transform.position;
            scroll.OrthoZoomSpeed = 0.01f;

            Transform map = Ui.Obj("Map").transform;
            // Px is 0.01 on every axis; the scale reaches every child's size, while the positions
            // below are set in world space through transform.position.
            map.localScale = Sectors.Px;// the game's map is a canvas in pixels: its code places traders and fighters at pixel offsets
            GameObject texture = Ui.Obj("MapTexture", map);
            texture.tag = "Maptextures";
            // The sprite name sector + id is the same one the menu uses for the icon of sector id.
            Ui.Add<Image>(texture).sprite = new Sprite("sector" + id);
            Transform locals = Ui.Obj("m_Locals", map).transform;
            Transform roads = Ui.Obj("m_Ways", map).transform;
            Transform anomalies = Ui.Obj("m_Anomalies", map).transform;
            // The NPC container starts inactive; traders and quest NPCs are placed under it below.
            Transform npc = Ui.Obj("m_Npc", map, false).transform;
            Ui.Obj("m_Squades", map);
            Transform night = Ui.Obj("m_NightObjects", map).transform;
            // Three lights at locations 0, 4 and 8 (i × 4), shifted 0.3 in x and z: light 1 sits
            // at Locals[4] = (−2.5, 0.5) plus the shift, (−2.2, 0, 0.8).
            for (int i = 0; i < 3; i++) Ui.Add<Image>(Ui.Obj("light" + i, night)).transform.position = Spot(i * 4, 0.3f, 0.3f);

            // a holds locations 0 and 4, b holds 6 and 9; for id 4 that is group 1 and group 2.
            int a = SectorData.Bases[id, 0], b = SectorData.Bases[id, 1];
            // One owner per location, the same length as the ten rows of Locals; 999 marks a free
            // location.
            int[] owner = { a, 999, 999, 999, a, 999, b, 999, 999, b };
            Local_Scripts[] ls = Ui.Many(SectorData.Locals.GetLength(0), i =>
            {
                GameObject go = Ui.Obj("Local" + i, locals);
                go.tag = "local";
                // Spot with no offset puts the location exactly at its table x and z.
                go.transform.position = Spot(i, 0f, 0f);
                Ui.Add<Image>(go);
                // The radius is in the object's local units, so under the map's 0.01 scale 30
                // becomes 0.3 world units.
                Ui.Add<SphereCollider>(go).radius = 30f;// px: with a fighter's 10, inside at 40 (0.4 map units), the capture circle's distance
                Local_Scripts l = Ui.Add<Local_Scripts>(go);
                l.LocalId = i;
                // Third Locals column: 0 dangerous, 1 medium, 2 safe.
                l.ProtectId = (int)SectorData.Locals[i, 2];
                // Status follows the owner: 1 for an owned location, 0 for a free one. Base below
                // is 1 only at 0 and 9, the two bases in the Bases table.
                l.IdGpCapture = owner[i];
                l.Status = owner[i] == 999 ? 0 : 1;
                l.Base = i == 0 || i == 9 ? 1 : 0;
                l.Prewiw = new Sprite("local" + id + "_" + i);
                // Two NPC slots, both null until the assignments below fill locations 0, 5 and 9;
                // array_Secret stays empty except at location 7.
                l.Npc_on_local = new GameObject[2];
                l.array_Secret = new InventItem_Class[0];
                return l;
            });
            // Location 0 gets trader npc 0 and quest npc 2, both of group a; location 5 gets npc 1
            // and npc 5 with group 999, none; location 9 gets trader npc 0 of group b and an empty
            // second slot.
            ls[0].Npc_on_local = new[] { Trader("Trader0", npc, ls[0], 0, a), QuestNpc("Quester0", npc, ls[0], 2, a) };
            ls[5].Npc_on_local = new[] { Trader("Trader5", npc, ls[5], 1, 999), QuestNpc("Quester5", npc, ls[5], 5, 999) };
            ls[9].Npc_on_local = new[] { Trader("Trader9", npc, ls[9], 0, b), null };
            // The stash reads Weapon 9 ×1, Equip 1 ×3 and Art 2 ×1 from SectorData.Stash.
            ls[7].array_Secret = SectorData.Items(SectorData.Stash);

            // The k-th road starts at location RoadLocals[k], which is 0, 9, 2, 8, so a Roads row
            // may hold at most four targets; row 1, {0, 2, 3, 4}, uses all four. The four start
            // locations differ, so each location's Way is set once.
            int[] next = SectorData.Roads[id];
            for (int k = 0; k < next.Length; k++)
            {
                Local_Scripts from = ls[SectorData.RoadLocals[k]];
                Vector3 p = from.transform.position;
                GameObject way = Ui.Obj("Way_to_" + next[k], roads);
                way.tag = "way";
                // The way sits 0.8 units outward from the origin past its start location: location
                // 9 at (5, 0) gives (5.8, 0, 0), location 2 at (0, −4.5) gives (0, 0, −5.3).
                way.transform.position = p + Outward(p) * 0.8f;
                Ui.Add<Image>(way);
                // IdNextLocal is the target's 0-based sector id, the same scale as id, not a scene
                // index.
                Ui.Add<Way_Scripts>(way).IdNextLocal = next[k];
                from.Way = way;
            }
            // Each row reads location, radiation per search, then artifact ids: {7, 10, 2, 4, 5,
            // 6} puts the anomaly at location 7 with 10 radiation and artifacts 2, 4, 5, 6 via
            // Skip(2).
            foreach (int[] an in SectorData.Anomalies)
            {
                GameObject go = Ui.Obj("Anomaly" + an[0], anomalies);
                go.tag = "anomal";
                // Shifted 0.25 in x and z from its location's point.
                go.transform.position = Spot(an[0], 0.25f, 0.25f);
                Anomalies_Scripts s = Ui.Add<Anomalies_Scripts>(go);
                // Every anomaly starts with 2 artifacts.
                s.ArtHave = 2;
                s.RadiationAdded = an[1];
                s.ArtArrayId = an.Skip(2).ToArray();
                s.Icon = new Sprite("anomaly" + an[0]);
            }

            // The Loader sits on its own object and gets the 0-based id.
            Loader loader = Ui.Add<Loader>(Ui.Obj("Loader"));
            loader.IdSector = id;
            loader.Items_Prefab = ItemsData.Prefab;
            // Each Sectors property builds its prefab on the first sector loaded and returns the
            // cached object for every later sector.
            loader.Pref_MS = Sectors.MainScript;
            loader.Pref_GameUI = Sectors.GameUI;
            loader.Prefab_WayPanel = Sectors.WayPanel;
            loader.Prefab_ConfigFast = Sectors.ConfigFast;
            loader.Pref_death_sq = Sectors.Corpse;
            loader.Prefab_Loot = Sectors.Loot;
            loader.Prefab_InfoHelp = Sectors.InfoHelp;
            loader.Prefab_LoadScene = Sectors.LoadScene;
            loader.prefab_pause = Sectors.Pause;
            // Two languages times five text sets make ten fields named like nameLocals_rus.
            // Type.GetField(string) finds only public fields, so a name with no public field of
            // that name returns null and SetValue then throws.
            foreach (string lang in new[] { "rus", "eng" })
                foreach (string n in new[] { "nameLocals", "nameItems", "nameEvent", "nameNpc", "nameNames" })
                    typeof(Loader).GetField(n + "_" + lang).SetValue(loader, Ui.Texts(n + "_" + lang));
        }

        /// <summary>
        /// The location's table x and z plus the offsets, on the plane y = 0.
        /// </summary>
        static Vector3 Spot(int local, float dx, float dz)
        {
            return new Vector3(SectorData.Locals[local, 0] + dx, 0f, SectorData.Locals[local, 1] + dz);
        }

        /// <summary>
        /// Unit direction from the origin in the X–Z plane: location 0 at (−5, 0) gives (−1, 0, 0).
        /// A point within 0.01 of the origin has no usable direction, so −Z is returned instead of
        /// dividing by a near-zero length.
        /// </summary>
        static Vector3 Outward(Vector3 p)
        {
            float m = (float)Math.Sqrt(p.x * p.x + p.z * p.z);
            return m < 0.01f ? new Vector3(0f, 0f, -1f) : new Vector3(p.x / m, 0f, p.z / m);
        }

        /// <summary>
        /// The trader stands 0.2 left of and 0.1 past its location; group 999 means none, as at
        /// location 5. Each call builds its own item array from SectorData.Stock, so traders never
        /// share item objects.
        /// </summary>
        static GameObject Trader(string name, Transform parent, Local_Scripts at, int npc, int group)
        {
            GameObject go = Ui.Obj(name, parent);
            go.tag = "trader";
            go.transform.position = at.transform.position + new Vector3(-0.2f, 0f, 0.1f);
            Ui.Add<Image>(go);
            Trader_Scripts t = Ui.Add<Trader_Scripts>(go);
            t.Id_Npc = npc;
            t.dGp_npc = group;
            t.ArrayItems = SectorData.Items(SectorData.Stock);
            return go;
        }

        /// <summary>
        /// Mirrors Trader on the other side, 0.2 right and 0.1 past, tagged questnpc and with no
        /// stock.
        /// </summary>
        static GameObject QuestNpc(string name, Transform parent, Local_Scripts at, int npc, int group)
        {
            GameObject go = Ui.Obj(name, parent);
            go.tag = "questnpc";
            go.transform.position = at.transform.position + new Vector3(0.2f, 0f, 0.1f);
            Ui.Add<Image>(go);
            QuestNpc_Scripts q = Ui.Add<QuestNpc_Scripts>(go);
            q.Id_Npc = npc;
            q.dGp_npc = group;
            return go;
        }
    }

    /// <summary>The prefabs of the sector scenes (assets, built once): what the Loader and MainScript are given in the inspector.</summary>
    static partial class Sectors
    {
        /// <summary>
        /// One cache per prefab, each filled by its property on first read.
        /// </summary>
        static GameObject ms, gameUI, wayPanel, configFast, corpse, loot, infoHelp, loadScene, pause;

        /// <summary>
        /// The tests use UnityEngine.Object's conversion to bool, false for null or a destroyed
        /// object, so a destroyed prefab is rebuilt on the next read.
        /// </summary>
        public static GameObject MainScript { get { return ms ? ms : ms = BuildMainScript(); } }
        public static GameObject GameUI { get { return gameUI ? gameUI : gameUI = BuildGameUI(); } }
        /// <summary>
        /// One icon per sector id 0..17.
        /// </summary>
        public static GameObject WayPanel { get { return wayPanel ? wayPanel : wayPanel = Ui.Prefab<WayPanel_Scripts>("WayPanel", p => p.IconsLocals = Ui.Many(18, i => new Sprite("sector" + i))).gameObject; } }
        public static GameObject ConfigFast { get { return configFast ? configFast : configFast = BuildConfigFast(); } }
        /// <summary>
        /// The corpse prefab is tagged corpse and gets an Image.
        /// </summary>
        public static GameObject Corpse { get { return corpse ? corpse : corpse = Ui.Prefab<DeathWarrior_Scripts>("Corpse", c => { c.tag = "corpse"; Ui.Add<Image>(c.gameObject); }).gameObject; } }
        public static GameObject Loot { get { return loot ? loot : loot = BuildLoot(); } }
        public static GameObject InfoHelp { get { return infoHelp ? infoHelp : infoHelp = Engine.MakePrefab(Ui.Label("InfoHelp", null).gameObject); } }
        /// <summary>
        /// Afterloader is a child of the load panel.
        /// </summary>
        public static GameObject LoadScene { get { return loadScene ? loadScene : loadScene = Ui.Prefab<SceneReloader_Scripts>("LoadScene", s => { Ui.Add<Animator>(s.gameObject); s.Afterloader = Ui.Obj("Afterloader", s.transform); }).gameObject; } }
        public static GameObject Pause { get { return pause ? pause : pause = BuildPause(); } }

        /// <summary>A prefab that keeps exactly what `set` gives (gameplay objects whose empty references mean "none").</summary>
        static T Bare<T>(string name, Action<T> set) where T : Component, new()
        {
            // Adds T to a new object, lets set fill it, turns the object into a prefab and returns
            // the component built here.
            T c = Ui.Add<T>(Ui.Obj(name));
            set(c);
            Engine.MakePrefab(c.gameObject);
            return c;
        }

        /// <summary>
        /// Returns the label, not the button: callers reach the button through the label's parent,
        /// as for btn_ads, btn_HealSquade and the contact buttons.
        /// </summary>
        static Text Button(string name, Transform parent, bool active = true)
        {
            GameObject b = Ui.Obj(name, parent, active);
            Ui.Add<Button>(b);
            return Ui.Label("t_" + name, b.transform);
        }

        /// <summary>
        /// Only the maximum is set; the contact relation slider sets its own minimum of −1000
        /// afterwards.
        /// </summary>
        static Slider Slider(string name, Transform parent, float max)
        {
            Slider s = Ui.Add<Slider>(Ui.Obj(name, parent));
            s.maxValue = max;
            return s;
        }

        /// <summary>The map canvas: 100 px a map unit.</summary>
        public static readonly Vector3 Px = new Vector3(0.01f, 0.01f, 0.01f);

        /// <summary>
        /// Builds the MainScript prefab: the mutant container, the eleven groups, the default
        /// relations, audio, voice and the prefabs it opens, then Ui.Fill and MGC cleared.
        /// </summary>
        static GameObject BuildMainScript()
        {
            MainScript ms = Ui.Add<MainScript>(Ui.Obj("MainScript"));
            Transform t = ms.transform;
            // mutants first: on unloading they go before the groups (a survival wave's last mutant still pays them)
            ms.m_mutant_cnt = Ui.Obj("m_mutant_cnt", t).transform;
            ms.m_mutant_cnt.localScale = Px;// survival waves come at the map's edge, 460 px
            // Eleven groups 0..10, one per row of SectorData.Groups and of Relations.
            ms.AllGC = Ui.Many(11, i => Group(i, t));
            int n = SectorData.Relations.Length;
            // n × n values in row-major order: index i reads Relations[i / n][i % n]. With n = 11,
            // index 14 is row 1, column 3, an 'e', so −500; the diagonal '=' gives 1000.
            ms.DefaultRelatives = Ui.Many(n * n, i => SectorData.Relation(SectorData.Relations[i / n][i % n]));
            // Three colours: green, yellow and red.
            ms.ColorToActor = new[] { new Color(0.3f, 0.85f, 0.3f), new Color(0.9f, 0.8f, 0.25f), new Color(0.9f, 0.2f, 0.2f) };
            ms.AS_Music = Ui.Add<AudioSource>(Ui.Obj("AS_Music", t));
            ms.AS_Fight = Ui.Add<AudioSource>(Ui.Obj("AS_Fight", t));
            ms.AS_Replic = Ui.Add<AudioSource>(Ui.Obj("AS_Replic", t));
            ms.AS_Interface = Ui.Add<AudioSource>(Ui.Obj("AS_Interface", t));
            ms.AS_Ambient = Ui.Add<AudioSource>(Ui.Obj("AS_Ambient", t));
            ms.Music_Background = Ui.Many(3, i => new AudioClip("music" + i));
            // The attack circle starts hidden.
            ms.m_circle_distane_attack = (RectTransform)Ui.Add<Image>(Ui.Obj("m_circle_distane_attack", t, false)).transform;
            GameObject line = Ui.Obj("LineRender", t, false);
            ms.LineRender = Ui.Add<LineRenderer>(line);
            Ui.Add<MoveLiner_Scripts>(line);
            VoicePref_Scripts voice = Ui.Add<VoicePref_Scripts>(Ui.Obj("Voice", t));
            // One voice entry per group, eleven.
            voice.ArrayGroup_voice = Ui.Many(11, i => new VoicePref_Scripts.GroupVoice());
            // Three clips per phase, for three phases.
            voice.BlowMes_Phase_1 = Ui.Many(3, i => new AudioClip("blow1_" + i));
            voice.BlowMes_Phase_2 = Ui.Many(3, i => new AudioClip("blow2_" + i));
            voice.BlowMes_Phase_3 = Ui.Many(3, i => new AudioClip("blow3_" + i));
            Ui.Fill(voice);
            ms.Voice = voice.gameObject;

            // The flag is made first because the warrior prefab below refers to it.
            GameObject flag = Bare<Image>("Flag", f => { }).gameObject;
            ms.Prefab_Flag = flag;
            // The body child's collider of radius 10 px is the fighter's 10 that the location
            // collider's comment counts with; the root also gets a collider, left at its default
            // radius.
            ms.Prefab_Warrior = Bare<Warrior_Scripts>("Warrior", w =>
            {
                w.tag = "wrc";
                w.prefab_flag = flag;
                Ui.Add<SphereCollider>(w.gameObject);
                w.my_sq_icon = Ui.Add<Image>(Ui.Obj("wc", w.transform)).transform;
                GameObject body = Ui.Obj("body", w.transform);
                body.tag = "warrior";
                Ui.Add<SphereCollider>(body).radius = 10f;
            }).gameObject;
            // Four warrior slots and twelve inventory slots, each a new empty item; slot 0 starts
            // with Equip 0 ×3 and slot 1 with Equip 5 ×2. The three artifact slots hold 999, the
            // value used for none here as for location owners.
            ms.Prefab_Squade = Bare<Squade_Scripts>("Squade", s =>
            {
                s.tag = "squade";
                s.Warriors = new GameObject[4];
                s.Inventory = Ui.Many(12, i => new InventItem_Class());
                s.Inventory[0] = new InventItem_Class { TagItem = "Equip", Id = 0, CountItems = 3 };
                s.Inventory[1] = new InventItem_Class { TagItem = "Equip", Id = 5, CountItems = 2 };
                s.ArtArray = new[] { 999, 999, 999 };
            }).gameObject;
            ms.MonsterPrefab = Bare<Monster_Scripts>("Monster", m =>
            {
                m.tag = "monster";
                Ui.Add<Image>(m.gameObject);
                Ui.Add<SphereCollider>(m.gameObject);
            }).gameObject;
            // The map trader gets its own copy of the stock table.
            ms.Pref_MapTrader = Bare<Trader_Scripts>("MapTrader", tr =>
            {
                tr.tag = "trader";
                Ui.Add<Image>(tr.gameObject);
                tr.ArrayItems = SectorData.Items(SectorData.Stock);
            }).gameObject;

            // Each button's label is kept on its field and the button object is reached through
            // the label's parent; both buttons start hidden.
            ms.Prefab_Message = Ui.Prefab<Message_Scripts>("PanelMessage", m =>
            {
                Ui.Add<Animator>(m.gameObject);
                m.t_ads_label = Button("btn_ads", m.transform, false);
                m.btn_ads = m.t_ads_label.transform.parent.gameObject;
                m.t_wc_label = Button("btn_wc", m.transform, false);
                m.btn_wc = m.t_wc_label.transform.parent.gameObject;
            }, "NextMessage", "ObjectSeder").gameObject;
            ms.Prefab_FastMessage = Engine.MakePrefab(Ui.Label("FastMessage", null).gameObject);
            ms.Prefab_savedmes = Engine.MakePrefab(Ui.Label("SavedMessage", null, "SAVED").gameObject);
            ms.Prefab_NewLevel = Ui.Prefab<new_level_panel_scripts>("NewLevelPanel", p => Ui.Add<Animator>(p.gameObject)).gameObject;
            ms.Prefab_MoneyMessage = Ui.Prefab<Mes_added_expirence_scripts>("MoneyPanel", p => { Ui.Add<Animator>(p.gameObject); p.speedChange = 3f; }).gameObject;
            // inactive: MainScript.checkCapture sets its fields, then activates it (Awake reads id_zhv)
            ms.Prefab_CapturePoint = Ui.Prefab<CapturePoint_Scripts>("CapturePoint", c => { Ui.Add<Image>(c.gameObject); c.gameObject.SetActive(false); }, "LocalZahvat", "SquafeZahvat").gameObject;
            ms.Prefab_BlowOut = Ui.Prefab<BlowOut_Script>("BlowOut", p => Ui.Add<Animator>(p.gameObject)).gameObject;
            // The capture panel's sl_add slider runs 0..1000.
            ms.Prefab_SectorCapture = Ui.Prefab<Sector_Capture_panel_Scripts>("SectorCapturePanel", p => { Ui.Add<Animator>(p.gameObject); p.sl_add = Slider("sl_add", p.transform, 1000f); }).gameObject;
            ms.Prefab_GameOwer = Ui.Prefab<WarGroups_GameOwerPanel_Scripts>("GameOwerPanel", p => Ui.Add<Animator>(p.gameObject)).gameObject;
            ms.Prefab_FindArt = Ui.Prefab<FindArt_Scripts>("FindArt", p => Ui.Add<Animator>(p.gameObject), "AnomaliesNow", "SquadeFinder").gameObject;
            ms.Prefab_upgrade_panel = Upgrades().gameObject;
            ms.Prefab_Iteraction = Interaction().gameObject;
            ms.Invent_Prefab = Inventory().gameObject;
            ms.prefab_pda = Pda().gameObject;
            ms.Prefab_TradePanel = TradePanel();
            // Each list's template is made first and its container is then read back as the
            // template's parent, so the template decides Cont_1, rct_1, Cont_2 and rct_2.
            ms.Prefab_exchange = Ui.Prefab<exchange_panel_scripts>("ExchangePanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.Pref_1_item = Template<exchange_panel_item_scripts>("Pref_1_item", Ui.Obj("Cont_1", p.transform).transform, c => c.MainPanel = p.gameObject).gameObject;
                p.Cont_1 = p.Pref_1_item.transform.parent.gameObject;
                p.rct_1 = (RectTransform)p.Cont_1.transform;
                p.Pref_2_item = Template<exchange_panel_item_scripts>("Pref_2_item", Ui.Obj("Cont_2", p.transform).transform, c => c.MainPanel = p.gameObject).gameObject;
                p.Cont_2 = p.Pref_2_item.transform.parent.gameObject;
                p.rct_2 = (RectTransform)p.Cont_2.transform;
            }, "sqi_1", "sqi_2", "Sq_inf_1", "Sq_inf_2").gameObject;
            ms.Prefab_QuesterPanel = QuesterPanel();
            ms.Prefab_Search_Secret = Ui.Prefab<Search_sercret_panel_Scripts>("SearchSecretPanel", p => Ui.Add<Animator>(p.gameObject)).gameObject;
            ms.Pref_MultiplayergGo = Ui.Prefab<MultiplayerGo>("MultiplayerGo").gameObject;
            ms.Prefab_mp_create_game = MpConfigurator();
            ms.GameWinMpGame = MpGameOver();
            // A separate icon picker from the menu's: 48 warrior, 16 group and 16 avatar sprites,
            // under other names.
            ms.Pref_panelIcons = Ui.Prefab<Panel_Select_Icons>("PanelIcons", p =>
            {
                p.ArrayIconsWarrior = Ui.Many(48, i => new Sprite("icon_warrior" + i));
                p.ArrayIconGroups = Ui.Many(16, i => new Sprite("icon_group" + i));
                p.ArrayMpIcon = Ui.Many(16, i => new Sprite("icon_mp" + i));
            }).gameObject;
            ms.Pref_ShopContent = Ui.Prefab<IAP.Shop_Panel_Scripts>("ShopContent").gameObject;
            Ui.Fill(ms);
            // Set after Ui.Fill, so MGC stays null in the prefab whatever Fill assigned; the same
            // order holds for the nulls in the builders below.
            ms.MGC = null;
            return Engine.MakePrefab(ms.gameObject);
        }

        /// <summary>Group i: Groups_Scripts with its money, level, leader, voice, icon, relations and ranks.</summary>
        static GameObject Group(int i, Transform parent)
        {
            // Group i takes money, level and leader from columns 0..2 of SectorData.Groups and
            // rank r from columns 3 + 2r (weapon) and 4 + 2r (armour); for group 1 at rank 4 that
            // is columns 11 and 12, weapon 13 and armour 9.
            GameObject go = Ui.Obj("Group" + i, parent);
            Groups_Scripts g = Ui.Add<Groups_Scripts>(go);
            Items items = ItemsData.Prefab.GetComponent<Items>();
            int n = SectorData.Relations.Length;
            g.IdGroup = i;
            g.money = SectorData.Groups[i, 0];
            g.LevelGroup = SectorData.Groups[i, 1];
            g.idLeader_npc = SectorData.Groups[i, 2];
            g.IdVoices = i;
            g.IconGp = new Sprite("group" + i);
            // Row i of the relation table: group 3 toward group 9 reads 'A', so 500.
            g.Relative = Ui.Many(n, j => SectorData.Relation(SectorData.Relations[i][j]));
            // Five ranks. A warrior's price is its weapon's price plus its armour's price from the
            // Items component of ItemsData.Prefab, and its training time is TrainingSeconds[r], 5
            // s at rank 0 up to 20 s at rank 4.
            g.ArrayWarrior = Ui.Many(5, r =>
            {
                int w = SectorData.Groups[i, 3 + 2 * r], a = SectorData.Groups[i, 4 + 2 * r];
                return new SquadeGroup_Class
                {
                    Name = "rank" + r, Weapons = w, Armores = a, time_to_training = SectorData.TrainingSeconds[r],
                    PriceWarrior = items.all_weapon[w].Price + items.all_armore[a].Price,
                    ArrayIcon = new[] { new Sprite("warrior" + i + "_" + r), new Sprite("warrior" + i + "_" + r + "b") },
                };
            });
            return go;
        }

        static GameObject BuildGameUI()
        {
            GameUI_Scripts ui = Ui.Add<GameUI_Scripts>(Ui.Obj("GameUI"));
            Transform t = ui.transform;
            Ui.Add<Animator>(ui.gameObject);
            ui.PanelCreater = Ui.Obj("PanelCreater", t, false);
            ui.PanelCreater.tag = "creater";
            // Reflection assigns each of the five panels to the GameUI_Scripts field of the same
            // name; all start inactive, and each name must match a public field or SetValue
            // throws.
            foreach (string p in new[] { "PanelSquade", "PanelLocal", "PanelMonster", "panel_time", "Panel_other_buttons" })
                typeof(GameUI_Scripts).GetField(p).SetValue(ui, Ui.Obj(p, t, false));
            // each panel holds what it shows: a closed panel's buttons and texts are neither shown nor found
            Transform local = ui.PanelLocal.transform, squad = ui.PanelSquade.transform;
            // The local panel's preview and texts are created active; the make-base and upgrade
            // buttons and IconNoise on the next line start hidden.
            Ui.Put(ui, local, "Ic_Prewiew_local ploc_t_name_local ploc_t_group ploc_t_protect");
            Ui.Put(ui, local, "btn_make_base btn_upgrade_panel IconNoise", false);
            // Listeners go on the two buttons the previous Put supplied, and each gets its own
            // label.
            Ui.Add<Button>(ui.btn_make_base).onClick.AddListener(ui.Press_Make_base);
            ui.t_make_base = Ui.Label("t_make_base", ui.btn_make_base.transform);
            Ui.Add<Button>(ui.btn_upgrade_panel).onClick.AddListener(ui.press_open_upgrade_panel);
            ui.t_uppabel_label = Ui.Label("t_uppabel_label", ui.btn_upgrade_panel.transform);
            Ui.Put(ui, squad, "psq_t_namesquade psq_t_damage psq_t_armore psq_t_radiation psq_t_hunger");
            Ui.Put(ui, squad, "pnss_mysq pnss_nmsq", false);
            // Four warrior icons on the squad panel.
            ui.Ic_Warriors = Ui.Many(4, i => Ui.Add<Image>(Ui.Obj("Ic_Warrior" + i, squad)));
            // The heal button is the parent of the label that Button returns.
            ui.btn_HealSquade = Button("btn_HealSquade", squad).transform.parent.gameObject;
            Ui.Put(ui, ui.PanelMonster.transform, "t_mut_icon t_mut_name");
            // The informer starts inactive and its Informer reference is cleared.
            SquadeInformerPanelScripts informer = Ui.Make<SquadeInformerPanelScripts>("SquadeInformer", t, null, false);
            informer.Informer = null;
            ui.SquadeInformer = informer.gameObject;

            GameUI_SquadePanel_Scripts sq = Ui.Add<GameUI_SquadePanel_Scripts>(ui.gameObject);
            // Four health sliders, 0..500, plus one of the same range on the mutant panel.
            sq.sliders_health = Ui.Many(4, i => Slider("sl_health" + i, squad, 500f));
            sq.sl_hp_mutant = Slider("sl_hp_mutant", ui.PanelMonster.transform, 500f);
            Ui.Put(sq, squad, "t_radiation_squade");
            Ui.Fill(sq);
            sq.Informer = null;
            // The squad-panel script is filled and then disabled in the prefab.
            sq.enabled = false;

            Creater_Scripts cr = Ui.Add<Creater_Scripts>(ui.gameObject);
            // Four queue slots with empty names, each shown by an Ic_Squade image inside a queue
            // object under PanelCreater.
            cr.array_Squades = Ui.Many(4, i => new CreaterSqClass { NameSq = string.Empty });
            cr.Icon_Squades = Ui.Many(4, i => Ui.Add<Image>(Ui.Obj("Ic_Squade", Ui.Obj("queue" + i, ui.PanelCreater.transform).transform)));
            // Progress runs 0..1.
            cr.sl_Progress = Slider("sl_Progress", ui.PanelCreater.transform, 1f);
            // PanelInfo starts hidden and Panel_Null shown.
            cr.PanelInfo = Ui.Obj("PanelInfo", ui.PanelCreater.transform, false);
            cr.Panel_Null = Ui.Obj("Panel_Null", ui.PanelCreater.transform);
            Ui.Put(cr, cr.PanelInfo.transform, "t_name_now_squade t_price t_countwarrior t_time");
            Ui.Fill(cr);

            Ui.Fill(ui);
            // Cleared after Ui.Fill(ui), so these three stay null in the prefab.
            ui.Informer = null;
            ui.MGC = null;
            ui.MS = null;
            return Engine.MakePrefab(ui.gameObject);
        }

        static IteractionPanel_Scripts Interaction()
        {
            return Ui.Prefab<IteractionPanel_Scripts>("IteractionPanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.PanelNull = Ui.Obj("PanelNull", p.transform);
                p.t_nullabel = Ui.Label("t_nullabel", p.PanelNull.transform);
                // Eight inactive NPC buttons, each pointing back at the panel, with Npc_Onmap
                // cleared after its Fill.
                p.ArrayNPC_Button = Ui.Many(8, i =>
                {
                    IteractionNpc_Scripts b = Ui.Add<IteractionNpc_Scripts>(Ui.Obj("btn_npc" + i, p.transform, false));
                    b.MainPanel = p.gameObject;
                    Ui.Fill(b);
                    b.Npc_Onmap = null;
                    return b.gameObject;
                });
            }, "MySquade", "LocalNow", "MS");
        }

        /// <summary>An inactive template child that the scripts clone into its parent.</summary>
        static T Template<T>(string name, Transform parent, Action<T> set = null) where T : Component, new()
        {
            // Passes false, so the template is made inactive.
            return Ui.Make(name, parent, set, false);
        }

        /// <summary>
        /// Group level needed per rank index: 0, 1, 3, 5. The recruit rows and the four PDA warrior
        /// buttons both index this array, so it must keep at least four entries.
        /// </summary>
        static readonly int[] RankLevels = { 0, 1, 3, 5 };

        static Inventory_Scripts Inventory()
        {
            return Ui.Prefab<Inventory_Scripts>("Inventory", p =>
            {
                Transform t = p.transform;
                Ui.Add<Animator>(p.gameObject);
                p.ArrayObjInst = new GameObject[0];
                p.Warriror_Btn = Ui.Many(4, i => Ui.Add<Button>(Ui.Obj("btn_warrior" + i, t)));
                p.Array_btn_artefact = Ui.Many(3, i => Ui.Add<Button>(Ui.Obj("btn_artefact" + i, t)));
                p.Pf_cont = Template<Inventory_Item_Scripts>("Pf_cont", Ui.Obj("InventContent", t).transform, c => c.MainPanel = p.gameObject).gameObject;
                // Slider ranges: hp 0..500, radiation and hunger 0..100, total health 0..2000.
                p.sl_hp = Slider("sl_hp", t, 500f);
                p.Sl_rad = Slider("Sl_rad", t, 100f);
                p.sl_hung = Slider("sl_hung", t, 100f);
                p.sl_all_health = Slider("sl_all_health", t, 2000f);
                p.Panel_added_warrior = Ui.Obj("Panel_added_warrior", t, false);
                p.Panel_editName = Ui.Obj("Panel_editName", t, false);
                // One recruit row per RankLevels entry, four rows.
                for (int r = 0; r < RankLevels.Length; r++)
                {
                    // The for loop's r is one variable shared by every iteration; copying it into
                    // rank gives each lambda its own value, so a lambda run later cannot read r
                    // after the loop has raised it to 4 and index past RankLevels.
                    int rank = r;
                    Ui.Make<Inventory_WarAdded_Scripts>("recruit" + r, p.Panel_added_warrior.transform, w =>
                    {
                        w.IdRank = rank;
                        w.NeedgpLvl = RankLevels[rank];
                        w.Invent = p.gameObject;
                        w.MainPanel = p.gameObject;
                        w.t_btn_buy_text = Button("btn_buy", w.transform);
                    });
                }
            }, "SquadeInformer");
        }

        static pda_panel_Scripts Pda()
        {
            return Ui.Prefab<pda_panel_Scripts>("Pda", p =>
            {
                Transform t = p.transform;
                Ui.Add<Animator>(p.gameObject);
                p.cl_t_gray = new Color(0.6f, 0.6f, 0.6f);
                p.cl_t_orange = new Color(1f, 0.6f, 0f);
                p.t_btn_info = Button("btn_info", t);
                p.t_btn_squades = Button("btn_squades", t);
                p.t_btn_contact = Button("btn_contact", t);
                p.t_btn_journal = Button("btn_journal", t);
                // The order info, squads, contact, journal matches PdaAllPanels at the end: tasks,
                // squads, contacts, journal.
                p.PdaAllBtnText = new[] { p.t_btn_info, p.t_btn_squades, p.t_btn_contact, p.t_btn_journal };

                TaskPanel_Scripts tasks = Ui.Add<TaskPanel_Scripts>(Ui.Obj("PdaTasks", t, false));
                // Each list's template goes under a new container, and the container's
                // RectTransform is read back from the template's parent.
                tasks.Prefab_Task = Template<Task_Scripts>("Prefab_Task", Ui.Obj("rc_cnt_importnt", tasks.transform).transform).gameObject;
                tasks.rc_cnt_importnt = (RectTransform)tasks.Prefab_Task.transform.parent;
                tasks.Prefab_Task_other = Template<Task_Scripts>("Prefab_Task_other", Ui.Obj("rc_cnt_scroll", tasks.transform).transform).gameObject;
                tasks.rc_cnt_scroll = (RectTransform)tasks.Prefab_Task_other.transform.parent;
                // Experience runs 0..1000 and influence 0..3000.
                tasks.sl_expirence = Slider("sl_expirence", tasks.transform, 1000f);
                tasks.sl_influence = Slider("sl_influence", tasks.transform, 3000f);
                Ui.Fill(tasks);

                Pda_SquadePanel_Scripts squads = Ui.Add<Pda_SquadePanel_Scripts>(Ui.Obj("PdaSquads", t, false));
                Transform st = squads.transform;
                squads.PanelMain = p.gameObject;
                squads.ArrayWarriorBtn = Ui.Many(4, i =>
                {
                    Pda_Warrior_Scripts w = Ui.Add<Pda_Warrior_Scripts>(Ui.Obj("btn_rank" + i, st));
                    Ui.Add<Image>(w.gameObject);
                    w.WarriorId = i;
                    // Button i needs group level RankLevels[i]: 0, 1, 3, then 5.
                    w.NeedGroupsLevel = RankLevels[i];
                    w.MainPanelSq = squads.gameObject;
                    w.BlockPanel = Ui.Obj("BlockPanel", w.transform, false);
                    Ui.Fill(w);
                    return w.gameObject;
                });
                squads.SquadeWarriorCreater = Ui.Many(4, i => Ui.Add<Image>(Ui.Obj("new_warrior" + i, st)).gameObject);
                squads.Btn_squademy_open = Ui.Add<Button>(Ui.Obj("Btn_squademy_open", st));
                squads.btn_merc_open = Ui.Add<Button>(Ui.Obj("btn_merc_open", st));
                squads.btn_create_new_squade = Ui.Add<Button>(Ui.Obj("btn_create_new_squade", st));
                squads.btn_create_merc_squade = Ui.Add<Button>(Ui.Obj("btn_create_merc_squade", st)).gameObject;
                squads.btn_create_merc_squade.GetComponent<Button>().onClick.AddListener(squads.Press_Create_MercSquade);// locked until a location is picked
                squads.Panel_Merc = Ui.Obj("Panel_Merc", st, false);
                squads.subPanel_merc_target = Ui.Obj("subPanel_merc_target", squads.Panel_Merc.transform, false);
                // Six merc buttons and six merc entries on the next line, one per button.
                squads.ArrayMercs = Ui.Many(6, i => Ui.Add<Button>(Ui.Obj("btn_merc" + i, squads.Panel_Merc.transform)).gameObject);
                squads.ArrayMercsClass = Ui.Many(6, i => new Pda_SquadePanel_Scripts.MercSquade());
                squads.NowCreatedSquade = new CreaterSqClass { NameSq = string.Empty };
                // This Prefab_Squade is a plain inactive object under the squads panel, not the
                // MainScript squad prefab.
                squads.Prefab_Squade = Ui.Obj("Prefab_Squade", st, false);
                Ui.Fill(squads);
                squads.MGC = null;

                Contakt_Scripts contacts = Ui.Add<Contakt_Scripts>(Ui.Obj("PdaContacts", t, false));
                contacts.Panel_main_PDA = p.gameObject;
                // The contact template gets a relation slider from −1000 to 1000; its minimum is
                // set after Slider, which sets only the maximum.
                contacts.Prefab_Npc_contakt = Template<Contakt_Npc_Scripts>("Prefab_Npc_contakt", Ui.Obj("rc_scroll_content", contacts.transform).transform, c =>
                {
                    c.PanelPda = p.gameObject;
                    c.PanelMain = contacts.gameObject;
                    c.sl_relative = Slider("sl_relative", c.transform, 1000f);
                    c.sl_relative.minValue = -1000f;
                }).gameObject;
                // Cleared after Template has built the contact row.
                contacts.Prefab_Npc_contakt.GetComponent<Contakt_Npc_Scripts>().MyObjectingame = null;
                contacts.rc_scroll_content = (RectTransform)contacts.Prefab_Npc_contakt.transform.parent;
                contacts.PanelAction = Ui.Obj("PanelAction", contacts.transform, false);
                contacts.t_btn_lb_war = Button("btn_pa_war", contacts.PanelAction.transform);
                contacts.btn_pa_war = contacts.t_btn_lb_war.transform.parent.GetComponent<Button>();
                contacts.t_btn_lb_attack = Button("btn_pa_attack", contacts.PanelAction.transform);
                contacts.btn_pa_attack = contacts.t_btn_lb_attack.transform.parent.GetComponent<Button>();
                contacts.t_btn_lb_message = Button("btn_pa_message", contacts.PanelAction.transform);
                contacts.btn_pa_message = contacts.t_btn_lb_message.transform.parent.GetComponent<Button>();
                Ui.Fill(contacts);

                Journal_Panel_scripts journal = Ui.Add<Journal_Panel_scripts>(Ui.Obj("PdaJournal", t, false));
                journal.Panel_Histry = Ui.Obj("Panel_Histry", journal.transform);
                journal.ContainerHistory = (RectTransform)journal.Panel_Histry.transform;
                // The message template is a label, hidden right after it is made.
                journal.Prefab_message = Ui.Label("Prefab_message", journal.Panel_Histry.transform).gameObject;
                journal.Prefab_message.SetActive(false);
                journal.Panel_iteminfo = Ui.Obj("Panel_iteminfo", journal.transform, false);
                journal.Prefab_Item_Info = Template<Journal_InfoPanel_Item_Scripts>("Prefab_Item_Info", Ui.Obj("contentItems", journal.Panel_iteminfo.transform).transform, c => c.MainPanelJour = journal.gameObject).gameObject;
                journal.contentItems = (RectTransform)journal.Prefab_Item_Info.transform.parent;
                Ui.Fill(journal);

                p.PdaAllPanels = new[] { tasks.gameObject, squads.gameObject, contacts.gameObject, journal.gameObject };
            }, "MS", "MGC");
        }

        /// <summary>
        /// Eight perks; perk i takes names[i] and perks[i], so the two arrays must stay the same
        /// length and order.
        /// </summary>
        static upgrade_panel_scripts Upgrades()
        {
            // perk: bonus by level (level 0 = MainScript's start value), points, money
            int[][] perks =
            {
                new[] { 20, 17, 14, 11, 8 }, new[] { 0, 5, 10, 15, 20 }, new[] { 0, 10, 20, 30 }, new[] { 0, 10, 20, 30 },
                new[] { 0, 3, 6, 9 }, new[] { 0, 10, 20, 30 }, new[] { 0, 25, 50, 100 }, new[] { 0, 10, 20, 30 },
            };
            string[] names = { "up_perk_capturing", "up_sale_prices_perc", "up_art_stalk", "up_lootchence", "up_deftactic", "up_assaulttactic", "up_arthunter", "up_muthunter" };
            return Ui.Prefab<upgrade_panel_scripts>("UpgradePanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.Panel_up = Ui.Obj("Panel_up", p.transform, false);
                for (int i = 0; i < names.Length; i++)
                {
                    Transform row = Ui.Obj(names[i], p.transform).transform;
                    Text up = Button("btn_up", row);
                    // The perk goes into the field named names[i]. MaxLevel is the number of
                    // levels minus one, so five bonuses give levels 0..4 and four give 0..3, and
                    // the slider runs over the same range; each level costs 1 point and 15000
                    // money.
                    typeof(upgrade_panel_scripts).GetField(names[i]).SetValue(p, new upgrade_panel_scripts.upPerk
                    {
                        idperc = i, bonus_fo_level = perks[i], MaxLevel = perks[i].Length - 1, price_point = 1, price_money = 15000,
                        t_label_tx = Ui.Label("t_label_tx", row), t_lb_up_btn = up, btn_up = up.transform.parent.GetComponent<Button>(),
                        slr_value = Slider("slr_value", row, perks[i].Length - 1),
                    });
                }
            });
        }

        /// <summary>The fast-game setup: five player rows (group, base, team), five teams, the mode HUD prefabs.</summary>
        static GameObject BuildConfigFast()
        {
            return Ui.Prefab<FG_Config_Panel>("ConfigFast", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                // Five player rows with group and location 999, each with a team dropdown offering
                // TEAM 1 to TEAM 5.
                p.PlayersArray = Ui.Many(5, i => Ui.Make<FG_Config_Player>("player" + i, p.transform, c =>
                {
                    c.GroupId = 999;
                    c.LocalId = 999;
                    c.MainFGPanel = p.gameObject;
                    c.dd_team = Ui.Add<Dropdown>(Ui.Obj("dd_team", c.transform));
                    c.dd_team.options = Ui.Many(5, t => new Dropdown.OptionData("TEAM " + (t + 1))).ToList();
                }).gameObject);
                // Five teams named 1 to 5, each with five slots set to 999; ArrayClosetGroup and
                // ArrayClosetLocal on the next lines also start at 999.
                p.TeamsGroups = Ui.Many(5, i => new TeamFight_Class { NameTeam = (i + 1).ToString(), TEAM = Ui.Many(5, j => 999) });
                p.ArrayClosetGroup = Ui.Many(5, i => 999);
                p.ArrayClosetLocal = Ui.Many(5, i => 999);
                // The four HUD prefabs come from the builders in FastGameHud, which all hand out
                // the one FastEnd panel.
                p.Pref_PanelHud_survive = HudSurvive();
                p.Pref_PanelHud_operation = HudOperation();
                p.Pref_PanelHud_teamfight = HudTeamfight();
                p.Pref_PanelHud_deadmatch = HudBestGroup();
            }).gameObject;
        }

        static GameObject BuildLoot()
        {
            // An empty item list, one hidden item template whose parent becomes InventRc, and a
            // hidden item-info panel.
            return Ui.Prefab<PanelLoot_scripts>("PanelLoot", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.ArrayItemsIncorpse = new InventItem_Class[0];
                p.Prefab_Item = Template<PanelLoot_Item_scripts>("Prefab_Item", Ui.Obj("InventRc", p.transform).transform, c => c.MainPanel = p.gameObject).gameObject;
                p.InventRc = (RectTransform)p.Prefab_Item.transform.parent;
                p.Panel_InfoItem = Ui.Obj("Panel_InfoItem", p.transform, false);
            }, "SquadeInformer").gameObject;
        }

        static GameObject BuildPause()
        {
            // Three labelled buttons and two camera sliders: speed 0..2 and inertia 0..20.
            return Ui.Prefab<PausePanel_Scripts>("PausePanel", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.t_lb_savegame = Button("btn_savegame", p.transform);
                p.t_lb_loadgame = Button("btn_loadgame", p.transform);
                p.t_lb_save_and_Exit = Button("btn_save_and_exit", p.transform);
                p.sl_speedCam = Slider("sl_speedCam", p.transform, 2f);
                p.sl_inertiaCam = Slider("sl_inertiaCam", p.transform, 20f);
            }).gameObject;
        }
    }
}
