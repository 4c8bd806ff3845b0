/*
 * Xunit scenarios drive the boot scene through a Play session, sending script calls by name and
 * reading the screen text it returns, to check the first-run language prompt and the main menu it
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BootMenuTests
    {
        [Fact]
        public void First_run_asks_the_language_then_remembers_it()
        {
            using (var play = new Play())
            {
                Assert.Contains("[anim] LoadScripts: show", play.Do("LoadScripts.checklanguage"));
                play.Do("LoadScripts.SetLang 1", "LoadScripts.LoadScene");
                Assert.Contains("[scene 19]", play.Screen);
                Assert.Contains("t_new_group1: Duty", play.Screen);
                play.Restart();
                // After Restart the chosen language is still stored, so the same check now closes
                // the prompt instead of showing it.
                Assert.Contains("[anim] LoadScripts: close", play.Do("LoadScripts.checklanguage"));
                play.NoErrors();
            }
        }

        [Fact]
        public void Menu_opens_in_russian_with_money_gift_and_locked_war_content()
        {
            using (var play = new Play())
            {
                PlayerPrefs.SetInt("pfmn", 1500);
                play.Do("LoadScripts.SetLang 0", "LoadScripts.LoadScene");
                Assert.Contains("t_money_profile: RUB 1500", play.Screen);
                Assert.Contains("t_new_group1: Долг", play.Screen);
                Assert.Contains("t_countfreegift: 1", play.Screen);
                Assert.NotNull(play.Find<Ads_Script>());
                // An alpha of 0.5 is how the locked war content button is shown.
                Assert.Equal(0.5f, play.Find<mm_main_scripts>().WarContent_status.GetComponent<Image>().color.a);
                play.NoErrors();
            }
        }
    }
}
