namespace WarGroupsHost
{
    /// <summary>The sectors' and groups' data as the inspector holds it; names come from the nameLocals/nameNames texts.</summary>
    public static class SectorData
    {
        // Locations of every sector, on the map plane (x, z): x, z, protection (0 dangerous, 1 medium, 2 safe: shelter from the emission)
        public static readonly float[,] Locals =
        {
            { -5f, 0f, 2 }, { -3f, -3.5f, 0 }, { 0f, -4.5f, 1 }, { 3f, -3f, 0 }, { -2.5f, 0.5f, 1 },
            { 0f, -1f, 2 }, { 2.5f, 1f, 1 }, { -3f, 3.5f, 0 }, { 0.5f, 4f, 0 }, { 5f, 0f, 2 },
        };

        // Sector id: group with its base on location 0 (and holding 4; the groups' start sectors as in the menu), group with its base on location 9 (and holding 6)
        public static readonly int[,] Bases =
        {
            { 0, 4 }, { 3, 1 }, { 4, 3 }, { 7, 1 }, { 1, 2 }, { 9, 1 }, { 5, 6 }, { 2, 1 }, { 6, 2 },
            { 6, 4 }, { 6, 4 }, { 8, 9 }, { 7, 6 }, { 0, 3 }, { 5, 3 }, { 9, 8 }, { 7, 0 }, { 6, 8 },
        };

        // Sector id: the sectors its roads lead to (the k-th road starts at location RoadLocals[k])
        public static readonly int[][] Roads =
        {
            new[] { 1, 11 }, new[] { 0, 2, 3, 4 }, new[] { 1, 6 }, new[] { 1, 15 }, new[] { 1, 5, 7 }, new[] { 4, 6 },
            new[] { 2, 5 }, new[] { 4, 8, 12 }, new[] { 7, 9 }, new[] { 8, 10, 13 }, new[] { 9, 16 }, new[] { 0, 15 },
            new[] { 7, 15 }, new[] { 9, 14 }, new[] { 13, 17 }, new[] { 11, 12, 3 }, new[] { 10, 17 }, new[] { 14, 16 },
        };
        public static readonly int[] RoadLocals = { 0, 9, 2, 8 };

        // Anomalies: location, radiation per search, artifacts it yields
        public static readonly int[][] Anomalies = { new[] { 3, 5, 0, 1, 2, 3 }, new[] { 7, 10, 2, 4, 5, 6 }, new[] { 1, 15, 5, 7, 8, 9 } };

        // Stash on location 7: tag, id, count
        public static readonly object[,] Stash = { { "Weapon", 9, 1 }, { "Equip", 1, 3 }, { "Art", 2, 1 } };

        // Trader stock: tag, id, count (weapon 13 needs level 3; weapon 7 also War Content; energy drinks are what quest NPCs ask for)
        public static readonly object[,] Stock =
        {
            { "Weapon", 1, 3 }, { "Weapon", 5, 2 }, { "Weapon", 8, 2 }, { "Weapon", 9, 1 }, { "Weapon", 13, 1 }, { "Weapon", 7, 1 },
            { "Armore", 2, 3 }, { "Armore", 5, 2 }, { "Armore", 9, 1 }, { "Armore", 14, 1 },
            { "Equip", 0, 10 }, { "Equip", 1, 5 }, { "Equip", 4, 5 }, { "Equip", 5, 10 }, { "Equip", 10, 1 }, { "Equip", 11, 1 }, { "Equip", 9, 20 },
        };

        // Group id: money, level, leader (npc id), then weapon and armour of ranks 0..4 (novice, regular, veteran, master, legend);
        // novices and regulars are cheap: a bot with no money left still buys such squads (Bot_gc_Scripts goes up to 4000 + 750 * level in debt)
        public static readonly int[,] Groups =
        {
            { 20000, 1, 5, 0, 0, 1, 0, 8, 2, 9, 4, 11, 8 },      // Loners
            { 25000, 2, 4, 0, 0, 1, 0, 8, 3, 10, 5, 13, 9 },     // Duty
            { 25000, 2, 1, 0, 0, 1, 0, 9, 2, 10, 4, 11, 8 },     // Freedom
            { 15000, 1, 0, 0, 0, 1, 0, 5, 1, 9, 3, 10, 6 },      // Bandits
            { 30000, 3, 3, 0, 0, 1, 0, 9, 3, 10, 5, 13, 10 },    // Military
            { 20000, 1, 2, 0, 0, 1, 0, 8, 2, 9, 4, 10, 7 },      // Scientists
            { 30000, 4, 5, 0, 0, 1, 0, 10, 4, 11, 6, 13, 12 },   // Monolith
            { 30000, 3, 3, 0, 0, 1, 0, 9, 3, 11, 5, 13, 10 },    // Mercenaries
            { 20000, 2, 5, 0, 0, 1, 0, 8, 2, 10, 4, 11, 8 },     // Clear Sky
            { 15000, 1, 0, 0, 0, 1, 0, 5, 1, 8, 2, 9, 5 },       // Renegades
            { 20000, 1, 1, 0, 0, 1, 0, 8, 2, 9, 4, 11, 8 },      // My group
        };
        public static readonly float[] TrainingSeconds = { 5, 8, 12, 16, 20 };

        // Relations at the start of a campaign: A allied (500), f friendly (200), n neutral (0), e enemy (-500), '=' itself
        public static readonly string[] Relations =
        {
            "=nneefeefen",
            "n=eeffeenen",
            "ne=nenennnn",
            "een=eeeneAe",
            "efee=feenen",
            "ffnef=enfen",
            "eeeeee=eeee",
            "eennene=enn",
            "fnnenfee=en",
            "eenAeeene=n",
            "nnnennennn=",
        };

        public static InventItem_Class[] Items(object[,] table)
        {
            return Ui.Many(table.GetLength(0), i => new InventItem_Class { TagItem = (string)table[i, 0], Id = (int)table[i, 1], CountItems = (int)table[i, 2] });
        }

        public static int Relation(char c)
        {
            switch (c)
            {
                case 'A': return 500;
                case 'f': return 200;
                case 'e': return -500;
                case '=': return 1000;
                default: return 0;
            }
        }
    }
}
