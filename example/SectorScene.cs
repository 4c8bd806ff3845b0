using UnityEngine;

namespace WarGroupsHost
{
    public static partial class Scenes
    {
        static void Sector(int index)
        {
            Camera("Main Camera");
        }
    }
}
