/*
 * Builds the Items prefab the game reads its item data from, the way the inspector would hold it.
 * Rows from literal tables and formulas go into its weapon, armour, equipment and artifact lists,
 * then come the mutants, NPC icons and zombie icons. The first read of Prefab builds it once, and
 * later reads return the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WarGroupsHost
{
    /// <summary>The Items prefab's data as the inspector holds it; names come from the nameItems texts.</summary>
    public static class ItemsData
    {
        static Items prefab;

        public static GameObject Prefab
        {
            get
            {
                // Build runs only on the first access; its Items component is cached, so every
                // caller shares one prefab.
                if (prefab == null) prefab = Build();
                return prefab.gameObject;
            }
        }

        static Items Build()
        {
            // Ui.Prefab creates and registers the prefab first; the lists below are then filled on
            // that same component.
            Items items = Ui.Prefab<Items>("Items");
            GameObject bullet = Ui.Prefab<BulletScripts>("Bullet").gameObject;
            // This one bullet object is shared by every weapon.
            bullet.GetComponent<BulletScripts>().speedbullet = 10f;// map units a second: the longest shot (5 units, 500 px) lands in its 0.5 s
            // id: level, price, size, damage, range (map units; the game measures it in the map canvas's pixels), speed class (10 slow, 11 medium, 12 fast), class (5 pistol, 1 shotgun, 2 rifle, 3 sniper), War Content, seconds a shot
            int[,] w =
            {
                { 0, 800, 1, 6, 2, 12, 5, 0 }, { 0, 1500, 1, 8, 2, 12, 5, 0 }, { 1, 2500, 1, 10, 2, 11, 5, 0 }, { 2, 4000, 1, 12, 2, 11, 5, 0 },
                { 0, 3000, 2, 25, 1, 10, 1, 0 }, { 1, 5000, 2, 30, 1, 10, 1, 0 }, { 2, 8000, 2, 35, 1, 10, 1, 0 }, { 3, 12000, 2, 45, 1, 10, 1, 1 },
                { 0, 6000, 3, 12, 3, 12, 2, 0 }, { 1, 9000, 3, 14, 3, 12, 2, 0 }, { 2, 14000, 3, 17, 3, 12, 2, 0 }, { 3, 20000, 3, 20, 3, 12, 2, 0 },
                { 4, 30000, 3, 24, 3, 12, 2, 1 }, { 3, 25000, 4, 60, 4, 10, 3, 0 }, { 5, 60000, 4, 120, 5, 10, 3, 1 },
            };
            // Shot seconds run parallel to the rows of w, so both need the same row count;
            // indexing past the end of seconds would throw.
            float[] seconds = { 1f, 0.9f, 0.8f, 0.7f, 2f, 1.8f, 1.6f, 1.4f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 2.5f, 3f };
            // Range is scaled by 100. For example, row 14 has range 5, which gives 500.
            for (int i = 0; i < w.GetLength(0); i++)
                items.all_weapon.Add(new Weapon_Class
                {
                    Id = i, LvlWeapon = w[i, 0], Price = w[i, 1], Size = w[i, 2], Damage = w[i, 3], Range = w[i, 4] * 100, SpeedClass = w[i, 5],
                    WpnClass = w[i, 6], WeaponDonate = w[i, 7], Speed = seconds[i], Icon = new Sprite("weapon" + i), Shoot = new AudioClip("shot" + i), Bullet = bullet,
                });
            // 25 armours at level i / 5, so levels run 0..4. Armour 0 is free and has size 0. For
            // example, i = 4 costs 2000 + 4 * 2500 = 12000 and gives armour 12.
            for (int i = 0; i < 25; i++)
                items.all_armore.Add(new Armore_Class
                {
                    Id = i, LvlArmore = i / 5, Price = i == 0 ? 0 : 2000 + i * 2500, Size = i == 0 ? 0 : 3, Armore = i * 3, ArmoreMutant = i * 2,
                    RadResist = i == 0 ? 0 : 5 + i * 3, DonateArmore = i >= 23 ? 1 : 0, Icon = new Sprite("armore" + i),
                });
            // id: price, size, health, radiation, hunger, tag
            var equip = new List<object[]>
            {
                new object[] { 600, 1, 30, 0, 0, "" }, new object[] { 1200, 1, 60, 0, 0, "" }, new object[] { 2500, 1, 100, -20, 0, "" },
                new object[] { 200, 1, 10, 0, 0, "" }, new object[] { 300, 1, 0, -30, 0, "" }, new object[] { 100, 1, 0, 0, -30, "" },
                new object[] { 150, 1, 0, 0, -40, "" }, new object[] { 200, 1, 0, 0, -50, "" }, new object[] { 900, 1, 0, -80, 0, "" },
                new object[] { 250, 1, 5, 0, -10, "" }, new object[] { 3000, 2, 0, 0, 0, "detector" }, new object[] { 9000, 2, 0, 0, 0, "detector" },
            };
            // Appends ids 12..30, so the list ends with 31 entries. Prices rise by 250, from 500
            // for id 12 to 5000 for id 30. Mutant drops use 12 + mutant id from this range.
            for (int i = 12; i < 31; i++) equip.Add(new object[] { 500 + (i - 12) * 250, 1, 0, 0, 0, "" });
            // Artifact prices, also used for the detectors' price caps.
            int[] artPrice = { 4000, 6000, 8000, 10000, 12000, 15000, 20000, 25000, 30000, 40000 };
            for (int i = 0; i < equip.Count; i++)
            {
                object[] e = equip[i];
                // Only the two detectors get a cap: id 10 gets artPrice[4] = 12000 and id 11 gets
                // artPrice[9] = 40000. Every other item gets 0.
                items.all_equip.Add(new Equip_Class
                {
                    Id = i, Price = (int)e[0], Size = (int)e[1], add_hp = (int)e[2], RadiationAdd = (int)e[3], HungerAdd = (int)e[4], Addtag = (string)e[5],
                    ArtMaxPrice = i == 10 ? artPrice[4] : i == 11 ? artPrice[9] : 0, Icon = new Sprite("equip" + i),
                });
            }
            // Effects depend on i modulo 2, 3 and 4. For example, i = 3 gives radiation 5, health
            // 3 (3 % 3 == 0), resistance 6 (odd), and zero armour, hunger, damage and mutant
            // armour.
            for (int i = 0; i < 10; i++)
                items.all_artifact.Add(new Artifact_Class
                {
                    Id = i, Price = artPrice[i], Size = 1, Icon = new Sprite("art" + i),
                    Rad_added_removed = 2 + i, Arm_added_removed = i % 2 == 0 ? 2 + i : 0, Hel_added = i % 3 == 0 ? 2 + i / 2 : 0,
                    Res_added_removed = i % 2 == 1 ? 3 + i : 0, Hun_added_removed = i % 4 == 0 ? 1 : 0, WeaponDamage_Aded = i % 3 == 2 ? 1 + i / 3 : 0,
                    Mut_armore_added = i % 3 == 1 ? 2 + i / 2 : 0,
                });
            // mutants: damage, armour, move speed, seconds a bite, attack distance; drops equipment 12 + id
            float[,] m = { { 8, 2, 0.1f, 2f, 0.4f }, { 12, 4, 0.15f, 1.8f, 0.4f }, { 6, 1, 0.2f, 1f, 0.4f }, { 10, 2, 0.2f, 1.2f, 0.4f },
                           { 15, 4, 0.2f, 1.2f, 0.4f }, { 25, 6, 0.18f, 1.5f, 0.4f }, { 30, 8, 0.08f, 3f, 1.5f }, { 40, 10, 0.22f, 1.4f, 0.5f } };
            // The count of 8 must match the rows of m. Damage and armour are cut to int.
            items.array_all_mutant = Ui.Many(8, i => new Monster
            {
                IdMonster = i, Damage = (int)m[i, 0], Armore = (int)m[i, 1], SpeedMove = m[i, 2], SpeedAttack = m[i, 3], Attackdistance = m[i, 4],
                IdEquip = 12 + i, Icon = new[] { new Sprite("mutant" + i), new Sprite("mutant" + i + "b") },
                AttackSound = new[] { new AudioClip("bite" + i) }, DeathSound = new[] { new AudioClip("death" + i) },
            });
            // As the inspector deserializes them, the lists hold exactly their items.
            items.all_weapon.Capacity = items.all_weapon.Count; items.all_armore.Capacity = items.all_armore.Count;
            items.all_equip.Capacity = items.all_equip.Count; items.all_artifact.Capacity = items.all_artifact.Count;
            // Six NPC entries, each holding only an icon.
            items.array_all_npc = Ui.Many(6, i => new Global_npc_class { Icon = new Sprite("npc" + i) });
            items.ZombieIcon = Ui.Many(3, i => new Sprite("zombie" + i));
            return items;
        }
    }
}
