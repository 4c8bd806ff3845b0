using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// Serializable so Unity stores these fields with the owning object and they can be set per monster
/// in the inspector.
/// </summary>
[Serializable]
public class Monster      //Класс мутанта
{
    public string NameMonster;   //Имя мутанта
    public Sprite[] Icon;        //Иконки мутанта
    public int IdMonster;        //Тоже индекс мутанта для доступа
    public int Damage;          //Повреждения мутанта
    public int IdEquip;          //Съедобные вещи с Класса мутантов насколько меня помнится для выбора на СГ и подумать по драм стратегии
    public int Armore;           //Броня
    public float SpeedMove;
    public float SpeedAttack;
    public float Attackdistance;
    public AudioClip[] AttackSound;
    public AudioClip[] DeathSound;
}
