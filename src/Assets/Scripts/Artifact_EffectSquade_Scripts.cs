/*
 * Every five seconds, applies an artifact's effect to the squad on the same object. Radiation and
 * hunger shift by fixed amounts, and each warrior's health shifts by another. The squad then
 * re-checks its radiation.
 */
using UnityEngine;

public class Artifact_EffectSquade_Scripts : MonoBehaviour {
    public int Rad_added_removed;
    public int Hel_added;
    public int Hun_added_removed;

    void Start() {
        Invoke("GetEffect", 5f);
    }

    void GetEffect() {
        // The sum is clamped to 0..100, so a negative amount lowers the value without going below
        // zero; radiation 95 plus 10 gives 100.
        this.gameObject.GetComponent<Squade_Scripts>().Radiation = Mathf.Clamp(this.gameObject.GetComponent<Squade_Scripts>().Radiation + Rad_added_removed,0,100);
        this.gameObject.GetComponent<Squade_Scripts>().Hunger = Mathf.Clamp(this.gameObject.GetComponent<Squade_Scripts>().Hunger + Hun_added_removed,0,100);
        for (int i = 0; i < this.gameObject.GetComponent<Squade_Scripts>().Warriors.Length; i++) {
            if (this.gameObject.GetComponent<Squade_Scripts>().Warriors[i] != null) {
                this.gameObject.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Health = Mathf.Clamp(this.gameObject.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().Health + Hel_added, 0, 500);
            }
        }
        this.gameObject.GetComponent<Squade_Scripts>().checkToRad();
        // Re-arming the timer here makes the effect repeat for as long as this component lives.
        Invoke("GetEffect", 5f);
    }
}
