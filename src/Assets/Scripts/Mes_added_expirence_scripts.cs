/*
 * A money popup that counts from the old balance up to the current balance of the player's group.
 * Refresh_Money_Panel sets the start value from the amount just added. Update animates only after
 * EnableWork has been called, easing by Lerp on unscaled time so the count still moves while
 * timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mes_added_expirence_scripts : MonoBehaviour {
    public Text t_stat;
    private float Moneyold, moneynew;

    public float speedChange;
    bool Work;
    public RectTransform MainPanel;
    public void Refresh_Again()
    {
        moneynew = Loader.msc.MGC.GetComponent<Groups_Scripts>().money;
        gameObject.GetComponent<Animator>().SetTrigger("again");
        GetClamp();
    }
    public void Refresh_Money_Panel(int added_money)
    {
        moneynew = Loader.msc.MGC.GetComponent<Groups_Scripts>().money;
        Moneyold = moneynew - added_money;
        t_stat.text = string.Empty + Moneyold;
        gameObject.SetActive(true);
        GetClamp();
    }
    void GetClamp()
    {
        // Both the start and target values are kept within 0 to 1,000,000.
        moneynew = Mathf.Clamp(moneynew, 0f, 1000000f);
        Moneyold = Mathf.Clamp(Moneyold, 0f, 1000000f);
    }
    void Update()
    {
        if (Work)
        {
            Moneyold = Mathf.Lerp(Moneyold, moneynew, speedChange * Time.unscaledDeltaTime);
            t_stat.text = string.Empty + Mathf.Floor(Moneyold);
        }
    }
    public void EnableWork()
    {
        Work = true;
    }
    public void DestrPanel()
    {
        Destroy(gameObject);
    }
}
