/*
 * Runs one blowout event from its warning to its end. Start draws how many damaging waves will
 * come and posts the warning messages. Outside callers then drive the waves through start_wave and
 * end_wave. The final end_wave calls EndsBlow, which schedules the next blowout, reloads anomalies
 * and destroys this object. KillStalker kills every tagged warrior that has no blowout protection,
 * and only on its first call.
 */
using UnityEngine;

public class BlowOut_Script : MonoBehaviour {
    public AudioClip blow_wawe;
    public AudioClip blow_light_wave;
    bool first;
    int wawecount = 4;

    void Start() {
        // The upper bound of the integer Random.Range is exclusive, so two, three or four waves
        // are drawn.
        wawecount = UnityEngine.Random.Range(2, 5);
        MainMethods_Scripts.BlowMessageComes(1);
        Loader.msc.Add_New_Message_in_Histroy(Loader.lngc.EventsText[136]);
        Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[323]);
    }

    public void play_light_wave() {
        Loader.msc.AS_Ambient.PlayOneShot(blow_light_wave);
    }

    /// <summary>
    /// The counter drops on every call, but the sound plays only while waves remain; with 2 waves,
    /// the third call is silent and leaves the counter at -1.
    /// </summary>
    public void start_wave() {
        if (wawecount > 0) {
            Loader.msc.AS_Ambient.PlayOneShot(blow_wawe);
        }
        wawecount -= 1;
    }

    /// <summary>
    /// The blowout ends once start_wave has used up the count; end_wave calls before that do
    /// nothing.
    /// </summary>
    public void end_wave() {
        if (wawecount < 1) {
            EndsBlow();
        }
    }

    public void StartBlow() {
        Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[136]);
        Loader.msc.Add_New_Message_in_Histroy(Loader.lngc.EventsText[320]);
    }

    void KillStalker() {
        // The flag makes the kill pass happen once per blowout, even if this method is called
        // again.
        if (!first) {
            first = true;
            GameObject[] warrior = GameObject.FindGameObjectsWithTag("wrc");
            for (int i = 0; i < warrior.Length; i++) {
                if (warrior[i] != null) {
                    // A warrior with blowSafe 0 dies and is logged; a protected warrior survives,
                    // but its protection is reset to 0.
                    if (warrior[i].GetComponent<Warrior_Scripts>().blowSafe == 0) {
                        warrior[i].GetComponent<Warrior_Scripts>().Death(false);
                        Loader.msc.Add_New_Message_in_Histroy(warrior[i].GetComponent<Warrior_Scripts>().NameWarrior + ": " + Loader.lngc.EventsText[321]);
                    } else {
                        warrior[i].GetComponent<Warrior_Scripts>().blowSafe = 0;
                    }
                }
            }
        }
    }

    public void EndsBlow() {
        // The next blowout is set 6 to 9 hours away, because the upper bound is exclusive.
        Loader.msc.HourToBlow = UnityEngine.Random.Range(6, 10);
        MainMethods_Scripts.BlowMessageComes(2);
        Loader.msc.Add_New_Message_in_Histroy(Loader.lngc.EventsText[322]);
        Loader.msc.SendFastMessage("<color=orange>" + Loader.msc.GetNowTime() + " " + Loader.lngc.EventsText[9] + "</color>\n" + Loader.lngc.EventsText[324]);
        Loader.msc.ReloadAllAnomalies();
        DestroyThisObj();
    }

    public void DestroyThisObj() {
        GameObject.Destroy(this.gameObject);
    }
}
