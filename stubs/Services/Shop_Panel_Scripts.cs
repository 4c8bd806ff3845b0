// Stand-in for the in-app store panel (IAP.Shop_Panel_Scripts, on the shop prefab): a store that answers unpaid. It never
// sets a purchase flag (PlayerPrefs "wchv" War Content, "noads"); opening it prints one line saying nothing was bought.
// Not a real store.
using UnityEngine;

namespace IAP
{
    public class Shop_Panel_Scripts : MonoBehaviour
    {
        bool contentPage;
        bool shown;

        // Opens the War Content page of the panel (called right after the panel is created).
        public void press_open_content()
        {
            contentPage = true;
            if (shown) Announce();
        }

        void Start()
        {
            shown = true;
            Announce();
        }

        void Announce()
        {
            Application.Output(contentPage
                ? "[store] War Content page opened: nothing bought (store stand-in, unpaid)"
                : "[store] shop panel opened: nothing bought (store stand-in, unpaid)");
        }
    }
}
