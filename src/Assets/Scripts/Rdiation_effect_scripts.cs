using UnityEngine;

//Периодический урон радиацией по воинам отряда

public class Rdiation_effect_scripts : MonoBehaviour
{
    public GameObject CoreSq;   //Ядро отряда

    float timework;             //Время до следующего удара
    float timetohit = 5f;       //Интервал между ударами

    void Start()
    {
        // The inspector value is replaced with this object, so the squad components must sit on
        // the same object.
        CoreSq = gameObject;
    }

    void Update()
    {
        // timework starts at 0, so the first hit comes on the first frame, then one every 5
        // seconds.
        timework -= Time.deltaTime;

        if (timework <= 0f)
        {
            timework = timetohit;
            hit();
        }
    }

    void hit()  //Удар радиацией по всем воинам отряда
    {
        int rad = CoreSq.GetComponent<Squade_Scripts>().Radiation;

        foreach (GameObject warrior in CoreSq.GetComponent<Squade_Scripts>().Warriors)
        {
            // Destroyed warriors stay in the list and are skipped here.
            if (warrior)
            {
                warrior.GetComponent<Warrior_Scripts>().HitRad(rad);
            }
        }
    }
}
