using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    /// <summary>The fast game's prefabs that the setup panel is given: the HUD of each variant and the end panel they open.</summary>
    static partial class Sectors
    {
        static GameObject fastEnd;

        public static GameObject FastEnd { get { return fastEnd ? fastEnd : fastEnd = Ui.Prefab<FastGame_EndPfb_Spripts>("FastGameEnd").gameObject; } }

        static GameObject HudSurvive()
        {
            return Ui.Prefab<Survive_Scripts>("HudSurvive", p => { Ui.Add<Animator>(p.gameObject); p.PrefabEndGame = FastEnd; }).gameObject;
        }

        // The stashes hold Equip 30, the item to find (Operation_Scripts.Rstart)
        static GameObject HudOperation()
        {
            return Ui.Prefab<Operation_Scripts>("HudOperation", p => { p.PrefabEndGame = FastEnd; p.iditem = 30; }).gameObject;
        }

        static GameObject HudTeamfight()
        {
            return Ui.Prefab<TeamfightPanel_Scripts>("HudTeamfight", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.Prefab_GameOwer = FastEnd;
                p.TeamsGroups = new TeamFight_Class[5];
                p.t_label_team = Ui.Many(5, i => Ui.Label("t_label_team" + i, p.transform));
            }).gameObject;
        }

        // One row per player slot; 999 = nobody (BestGroupItem_Scripts.UpdateInfo)
        static GameObject HudBestGroup()
        {
            return Ui.Prefab<BestGroup_Scripts>("HudBestGroup", p =>
            {
                Ui.Add<Animator>(p.gameObject);
                p.PrefabEndGame = FastEnd;
                p.arrayGroups = Ui.Many(5, i => Ui.Make<BestGroupItem_Scripts>("group" + i, p.transform, c => c.IdGp = 999).gameObject);
            }).gameObject;
        }
    }
}
