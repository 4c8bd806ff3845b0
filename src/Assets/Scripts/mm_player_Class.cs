/*
 * Serializable player data holding a count, 100 inventory items and six mm_cms entries, plus a
 * static curcls field of the same type.
 */
using System;

[Serializable]
public class mm_player_Class
{
    public static mm_player_Class curcls;
    public int CountMercs;
    public InventItem_Class[] ItemsArray;
    public mm_cms[] MrcMy;

    public mm_player_Class()
    {
        // The constructor fills every slot in both arrays with a new object, so a freshly built
        // instance has no null elements.
        ItemsArray = new InventItem_Class[100];
        for (int i = 0; i < ItemsArray.Length; i++)
        {
            ItemsArray[i] = new InventItem_Class();
        }

        MrcMy = new mm_cms[6];
        for (int i = 0; i < MrcMy.Length; i++)
        {
            MrcMy[i] = new mm_cms();
        }
    }
}
