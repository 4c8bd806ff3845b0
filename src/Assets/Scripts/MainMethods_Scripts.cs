using UnityEngine;
using UnityEngine.UI;

//Основные методы игры, метод получения задания и озвучка

public class MainMethods_Scripts
{
    public static Task_Svcls GetNewTask(int QuesterId = 0) //Метод получения нового задания
    {
        Task_Svcls CurTask = new Task_Svcls();

        // Random.Range with int bounds excludes the upper bound, so this is 0 or 1; the 999/"Null"
        // defaults below are always overwritten.
        int Clastask = Random.Range(0, 2); //Тахническое число
        int idItem = 999;   //Предмет который нужно будет сдать
        string tagitem = "Null";    //класс предмета
        int countitem = 1;          //колличество предмета которок нужно сдать
        int moneyreward = 1000;     //Цена сдачи


        switch (Clastask)       //Применение данных - сдача экипировки или артефакта
        {
            case 0: //Сдача предмета

                // The item is a mutant's drop, so a hand-in task only asks for equipment that
                // mutants leave behind.
                idItem = Loader.itmc.array_all_mutant[Random.Range(0, Loader.itmc.array_all_mutant.Length)].IdEquip;   //Определение предмета для сдачи - то, что оставляет мутант
                tagitem = "Equip";                                          //Сноска на массив предметов - экипировка
                // Count is 5..14; reward is price times count, e.g. price 100 and count 7 give
                // 700.
                countitem = Random.Range(5, 15);                          //Определение количества 5-15
                moneyreward = Loader.itmc.all_equip[idItem].Price * countitem;  //Определение цены предмета - Цена предмета умножается на количество предметов
                break;

            case 1:
                idItem = Random.Range(0, Loader.itmc.all_artifact.Count);      //Определение предмета для сдачи
                tagitem = "Art";                                            //Сноска на массив предметов - артефактов
                // Count is 1..4; reward has a 2500 base, e.g. price 300 and count 2 give 3100.
                countitem = Random.Range(1, 5);                           //Определение необходимого количества
                moneyreward = 2500 + Loader.itmc.all_artifact[idItem].Price * countitem;    //Определение цены предмета - Цена предмета умножается на количество предметов + цену сдачи
                break;
        }

        CurTask.clsTask = Clastask;          //Запись класса задания
        CurTask.CountNeedItem = countitem;   //Запись количества предметов
        CurTask.IdNeedItem = idItem;           //Запись ID предмета
        CurTask.MoneyReward = moneyreward;    //Запись вознаграждения денегамм
        CurTask.NpcReturnId = QuesterId;   //Запись ID npc  для сдачи
        CurTask.TagNeedItem = tagitem;    //Запись тега предмета 

        return CurTask;
    }

    public static string get_squade_name()   //Метод выдачи названия отряду
    {
        // "Delta" appears twice, so it is drawn with probability 2/6.
        string[] squade_names = new string[6] { "Alfa", "Bravo", "Delta", "Echo", "Fox", "Delta" };

        // The trailing number is 10..99, e.g. "<EventsText[6]> Bravo 42".
        string cur_name = string.Empty + Loader.lngc.EventsText[6] + " " + squade_names[Random.Range(0, squade_names.Length)] + " " + Random.Range(10, 100);

        return cur_name;
    }

    public static string get_me_Warrior_UID()
    {
        // Three numbers 0..98 are joined with no separator, so the result is 3 to 6 digits long,
        // e.g. 5, 12, 7 give "5127".
        string me_warrior_UID = string.Empty + Random.Range(0, 99) + Random.Range(0, 99) + Random.Range(0, 99);

        return me_warrior_UID;
    }

    //Озвучка

    public static void BlowMessageComes(int idPhase = 0)    //Метод начала выброса
    {

        int cursec = Loader.lngc.IdSector;  //Определение текущего сектора

        int IdLoc = 0;  //Определение материка для голоса между материками

        // Sectors 0..6 map to voice 0, 7..12 to voice 2 and 13 and above to voice 1.
        if (cursec > 6)
        {
            IdLoc = 1;

            if (cursec < 13)
            {
                IdLoc = 2;
            }
        }

        AudioClip curclip = null;

        // Only phases 0..2 pick a clip; any other value leaves curclip null.
        switch (idPhase)
        {
            case 0: curclip = Loader.Voice.BlowMes_Phase_1[IdLoc]; break;
            case 1: curclip = Loader.Voice.BlowMes_Phase_2[IdLoc]; break;
            case 2: curclip = Loader.Voice.BlowMes_Phase_3[IdLoc]; break;
        }

        Loader.msc.AS_Replic.PlayOneShot(curclip);
    }

    public static bool check_fo_wchv()  //Разовые покупки
    {
        // Only the presence of the key counts; its stored value is never read.
        return PlayerPrefs.HasKey("wchv");
    }

    public static bool check_fo_noads()  //Разовые покупки - убирай рекламу
    {
        return PlayerPrefs.HasKey("noads");
    }

    public static void Weapon_Shoot(AudioClip ShootClip)  //Метод стрельбы из оружия
    {
        // Range 1..2, so the shot sound plays on about half of the calls.
        int curshoot = Random.Range(1, 3);

        if (curshoot == 2)
        {
            Loader.msc.AS_Fight.PlayOneShot(ShootClip);
        }
    }

    public static void WeapondistanceShoot()  //Метод выстрела издали
    {
        // Range 1..5, so a distant-shot line plays on about one call in five.
        int mustsay = Random.Range(1, 6);

        if (mustsay == 2)
        {
            int idclip = Random.Range(0, Loader.Voice.ShootDistanceArray.Length);

            Loader.msc.AS_Fight.PlayOneShot(Loader.Voice.ShootDistanceArray[idclip]);
        }
    }

    public static void MutantAttack(int idMutant = 0)
    {
        int cursound = Random.Range(0, Loader.itmc.array_all_mutant[idMutant].AttackSound.Length);    //Рандом музыки

        Loader.msc.AS_Fight.PlayOneShot(Loader.itmc.array_all_mutant[idMutant].AttackSound[cursound]);
    }

    public static void MutantDead(int idMutant = 0)
    {
        int cursound = Random.Range(0, Loader.itmc.array_all_mutant[idMutant].DeathSound.Length);    //Рандом грустного звука

        Loader.msc.AS_Fight.PlayOneShot(Loader.itmc.array_all_mutant[idMutant].DeathSound[cursound]);
    }

    public static void ambientPlay() //Метод проигрования окружающего звука
    {
        // The draw is 0..1+TimScale, so 2 only comes up when TimScale is at least 1, with chance
        // 1/(2+TimScale), e.g. 1/3 at TimScale 1.
        int mustsay = Random.Range(0, 2 + Loader.lngc.TimScale);

        if (mustsay == 2)   //Если выпало две двойки проигрываем окружающий фон
        {

            if (Loader.msc.DayStatus == 2)  //Если ночь
            {
                int cursound = Random.Range(0, Loader.Voice.ambientNight.Length);
                Loader.msc.AS_Ambient.PlayOneShot(Loader.Voice.ambientNight[cursound]);
            }
            else  //На деньке
            {
                int cursound = Random.Range(0, Loader.Voice.ambientDay.Length);   //Рандом снегопад дождь 
                Loader.msc.AS_Ambient.PlayOneShot(Loader.Voice.ambientDay[cursound]);
            }
        }

        // Background music is requested on every call, whether or not an ambient clip played.
        Loader.msc.Play_Music_Background(); //Ну и фоновую играем
    }

    public static void Play_Squade_Attack(int IdGp)   //Метод фразы атаки
    {
        float time_att = 5f;

        // LastTimeSays is shared by the attack, death and move lines, so any of them restarts the
        // pause for all three; each checks its own interval.
        if ((Loader.msc.LastTimeSays + time_att) < Time.time)       //Пауза 5 секунд
        {
            Loader.msc.LastTimeSays = Time.time;

            int curcl = Random.Range(0, Loader.Voice.ArrayGroup_voice[IdGp].Attack.Length);   //Выбираем одну из существующих фраз Массив приводим к мссиву фразы щелчка
            Loader.msc.AS_Replic.PlayOneShot(Loader.Voice.ArrayGroup_voice[IdGp].Attack[curcl]);   //Щелкаем ей
        }
    }

    public static void Play_Squade_Death(int IdGp)     //Метод фразы смерти
    {
        float time_att = 2f;

        if ((Loader.msc.LastTimeSays + time_att) < Time.time)       //Пауза 2 секунд
        {
            Loader.msc.LastTimeSays = Time.time;

            int curcl = Random.Range(0, Loader.Voice.ArrayGroup_voice[IdGp].Death.Length); //Выбираем одну из существующих фраз Массив приводим к мссиву фразы щелчка
            Loader.msc.AS_Replic.PlayOneShot(Loader.Voice.ArrayGroup_voice[IdGp].Death[curcl]);   //Щелкаем ей
        }
    }



    public static void Play_Squade_Move(int IdGp)     //Метод фразы движения
    {
        float time_att = 10f;

        if ((Loader.msc.LastTimeSays + time_att) < Time.time)       //Пауза 10 секунд
        {
            Loader.msc.LastTimeSays = Time.time;

            int curcl = Random.Range(0, Loader.Voice.ArrayGroup_voice[IdGp].Move.Length); //Выбираем одну из существующих фраз Массив приводим к мссиву фразы щелчка
            Loader.msc.AS_Replic.PlayOneShot(Loader.Voice.ArrayGroup_voice[IdGp].Move[curcl]);   //Щелкаем ей
        }
    }


    public static void Play_Squade_Spawn(int IdGp)     //Метод фразы появления
    {
        // Spawn and capture lines ignore the shared pause and do not update LastTimeSays.
        int curcl = Random.Range(0, Loader.Voice.ArrayGroup_voice[IdGp].Spawn.Length); //Выбираем одну из существующих фраз Массив приводим к мссиву фразы щелчка
        Loader.msc.AS_Replic.PlayOneShot(Loader.Voice.ArrayGroup_voice[IdGp].Spawn[curcl]);   //Щелкаем ей
    }

    public static void play_captire_complete(int IdGp)     //Метод фразы захвата точки
    {
        int curcl = Random.Range(0, Loader.Voice.ArrayGroup_voice[IdGp].CapturePoint.Length); //Выбираем одну из существующих фраз Массив приводим к мссиву фразы щелчка
        Loader.msc.AS_Replic.PlayOneShot(Loader.Voice.ArrayGroup_voice[IdGp].CapturePoint[curcl]);   //Щелкаем ей
    }


}
