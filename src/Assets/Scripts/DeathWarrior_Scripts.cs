/*
 * Holds the ten-slot item array that the interaction panel reads when it loots objects tagged
 * "corpse".
 */
using UnityEngine;

public class DeathWarrior_Scripts : MonoBehaviour
{
    [System.NonSerialized]
    public InventItem_Class[] ArrayInvent = new InventItem_Class[10];
    
    


}
