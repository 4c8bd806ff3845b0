using UnityEngine;
using UnityEngine.UI;

namespace WarGroupsHost
{
    /// <summary>The scenes of the build: 0 boot, 1..18 the sectors, 19 the main menu.</summary>
    public static partial class Scenes
    {
        public const int Menu = 19;

        public static void Register()
        {
            Engine.RegisterScene(0, "LoadScene", Boot);
            Engine.RegisterScene(Menu, "MainMenuScene", MainMenu);
            for (int i = 1; i <= 18; i++) { int index = i; Engine.RegisterScene(index, "Sector" + index, () => Sector(index)); }
        }

        /// <summary>The boot scene: the language choice (animation events call checklanguage, then the buttons).</summary>
        static void Boot()
        {
            LoadScripts boot = Ui.Make<LoadScripts>("LoadScripts");
            Ui.Add<Animator>(boot.gameObject);
            Transform panel = Ui.Obj("LanguagePanel", boot.transform).transform;
            Ui.Add<Button>(Ui.Obj("btn_rus", panel)).GetComponent<Text>().text = "РУССКИЙ";
            Ui.Add<Button>(Ui.Obj("btn_eng", panel)).GetComponent<Text>().text = "ENGLISH";
        }

        static GameObject Camera(string name)
        {
            GameObject cam = Ui.Obj(name);
            cam.tag = "MainCamera";
            Ui.Add<Camera>(cam);
            return cam;
        }
    }
}
