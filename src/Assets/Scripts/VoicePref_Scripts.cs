using UnityEngine;

//Класс озвучки

public class VoicePref_Scripts : MonoBehaviour
{
    //Переменные для всех звуков - фонового шума и пр

    public AudioClip[] ambientDay; //Шумы снегопадов дождей
    public AudioClip[] ambientNight; //Шумы ночных шумов

    public AudioClip[] ShootDistanceArray;   //Массив озвучек дальних выстрелов

    public AudioClip WeaponChange; //Звук смены оружия
    public AudioClip MedkitEat; //Медкит
    public AudioClip ConservEat; //Порционек
    public AudioClip Antirad;   //Антирад
    public AudioClip Tablet;   //Линологическая трава
    public AudioClip InventClick; //Нажатие в инвентаре
    public AudioClip DetectorOpen; //Звук запуска аномального детектора

    /// <summary>
    /// The three phase arrays are kept apart so each stage of the emission has its own clips.
    /// </summary>
    public AudioClip[] BlowMes_Phase_1; //Первая фаза выброса
    public AudioClip[] BlowMes_Phase_2; //Вторая фаза выброса
    public AudioClip[] BlowMes_Phase_3; //конец фаза выброса

    //Голоса предметов

    [System.Serializable]
    public class GroupVoice     //Класс голосовых данных группы
    {
        /// <summary>
        /// Every event holds an array of clips, so one event can have several recordings.
        /// </summary>
        public AudioClip[] Attack;      //Атака
        public AudioClip[] Move;        //Передвижение
        public AudioClip[] Spawn;       //Спавн
        public AudioClip[] Kill;        //Убийство монстра
        public AudioClip[] Death;       //Убийство члена группы
        public AudioClip[] CapturePoint;       //Захват точки
    }

    /// <summary>
    /// Index by group; each element carries its own full set of event clips.
    /// </summary>
    public GroupVoice[] ArrayGroup_voice;  //Массив голосовых данных групп, тени и монолита
}
