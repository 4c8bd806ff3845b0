/*
 * Runs one capture attempt and shows it as a filling circle image. Val rises from 0 to 1 over
 * Speed_capt_value seconds. Every half-second the code checks whether any surviving warrior of the
 * squad in SquafeZahvat is within 0.4 units of LocalZahvat. If none is, or the squad is gone, the
 * attempt is aborted: the point's sphere collider is re-enabled, warriors' blowSafe flags go from
 * 1 to 0, and the circle is destroyed. When Val reaches 1, the same cleanup runs, ownership is
 * passed through Loader.msc, and a bot group's squad is sent toward another point.
 */
using UnityEngine;
using UnityEngine.UI;

public class CapturePoint_Scripts : MonoBehaviour {
    private Image ImageMycircle;
    public GameObject LocalZahvat;
    public GameObject SquafeZahvat;
    private float Val;
    public int id_zhv;
    /// <summary>
    /// Seconds left until the next presence check.
    /// </summary>
    private float ttc = 0.5f;
    private int Speed_capt_value = 20;

    void Awake () { //настройка скорости текущего захвата
        ImageMycircle = GetComponent<Image>();
        // все объекты по умолчанию пусть захватывают за 20 секунд
        Speed_capt_value = 20;
        
        // но если захват производит локальный пользователь, то берём значение из его настроек
        if (id_zhv == Loader.lngc.IdGroup)
        {
            Speed_capt_value = Loader.msc.up_capturing;
        }
    }
	
	void Update () //отрисовка и окончание захвата
    {
        // With the value 20, the fill grows by deltaTime/20 each frame and is full after 20
        // seconds.
        Val += Time.deltaTime / Speed_capt_value;
        ImageMycircle.fillAmount = Val;
        ttc -= Time.deltaTime;
        if (ttc < 0)
        {
            ttc = 0.5f;
            CheckTosquade();
        }
        if (Val >= 1)
        {
            True_Capturing();
        }
    }

    private void CheckTosquade() //проверка захватчиков на наличие
    {
        // dmin starts at 5000, so a squad whose warrior slots are all empty counts as too far away
        // and the capture is aborted.
        float dist = 0; float dmin = 5000f;
        if (SquafeZahvat)
        {
            for (int i = 0; i < SquafeZahvat.GetComponent<Squade_Scripts>().Warriors.Length; i++)
            {
                if (SquafeZahvat.GetComponent<Squade_Scripts>().Warriors[i])
                {
                    dist = Vector3.Distance(SquafeZahvat.GetComponent<Squade_Scripts>().Warriors[i].transform.position, LocalZahvat.transform.position);
                    if (dist < dmin)
                    {
                        dmin = dist;
                    }
                }
            }
            // A single warrior close enough is enough to keep the capture going.
            if (dmin > 0.4f)
            {
                Abort_Capturing();
            }
        }
        else
        {
            Abort_Capturing();
        }
    }

    private void Abort_Capturing() //процедуру следует прервать если все захватчвки убежали
    {
        LocalZahvat.GetComponent<SphereCollider>().enabled = true;

        if (SquafeZahvat)
        {
            for (int i = 0; i < SquafeZahvat.GetComponent<Squade_Scripts>().Warriors.Length; i++)
            {
                if (SquafeZahvat.GetComponent<Squade_Scripts>().Warriors[i] && 
                    SquafeZahvat.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().blowSafe == 1)
                {
                    SquafeZahvat.GetComponent<Squade_Scripts>().Warriors[i].GetComponent<Warrior_Scripts>().blowSafe = 0;
                }
            }
        }
        Destroy(this.gameObject);
    }

    private void True_Capturing() //настоящий захват состоялся... всем пока
    {
        Abort_Capturing(); // удаляем захватывающий круг
        // Destroy takes effect at the end of the frame, so the rest of this method still runs;
        // disabling the component keeps Update from completing the capture a second time.
        enabled = false;
        if (!SquafeZahvat) return; // отряд погиб в последний момент: захвата нет
        // The previous owner is read before Local_Captured so that it can be passed on as the old
        // group.
        int oldidgp = LocalZahvat.GetComponent<Local_Scripts>().IdGpCapture;
        int squadid = SquafeZahvat.GetComponent<Squade_Scripts>().GroupId ;
        int LocalId = LocalZahvat.GetComponent<Local_Scripts>().LocalId;

        Loader.msc.Local_Captured(LocalId, squadid, oldidgp, false);
               
        if (Loader.msc.AllGC[squadid].GetComponent<Bot_gc_Scripts>()) // после захвата присваиваем НОВОМУ игроку точку, чтоб двигался дальше
        {
            int next_local = Loader.msc.AllGC[squadid].GetComponent<Bot_gc_Scripts>().retGetFreeLowdistLocal();
            // The squad heads for the point chosen by the bot, with a random offset of up to ±0.2
            // on x and z.
            SquafeZahvat.GetComponent<Squade_Scripts>().SquadeMoveStart(Loader.lngc.LocalsArray[next_local].transform.position + new Vector3(Random.Range(-0.2f, 0.2f), 0, Random.Range(-0.2f, 0.2f)));
        }
    }

}
