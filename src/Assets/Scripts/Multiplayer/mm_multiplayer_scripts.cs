/*
 * Drives the multiplayer menu: on start it localizes labels, checks connectivity, then configures
 * and signs in to Play Games, and on success fills in the player name, level, own score, top-ten
 * leaderboard and pending invitations. The load, error and play panels are switched so that one of
 * them shows for each connection state. A random search locks the main buttons and runs a seconds
 * counter in Update until GameFind, a cancel or an opponent leaving calls StopFinfing. The sector
 * chosen in the dropdown is read before a match and handed to the game-ready panel. Profile icons
 * are bought or equipped by id, with ownership and the current choice kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class mm_multiplayer_scripts : MonoBehaviour {
  /// <summary>
  /// Set to the most recently started instance in Start, so other scripts can reach this panel
  /// statically.
  /// </summary>
  public static mm_multiplayer_scripts multiplay_mainpanel  = null;

  string[] TopNames;
  long[] TopScore;
  string[] userIds;
  /// <summary>
  /// Kept so that Sign_Inn can rerun authentication with the same panel switching; it is assigned
  /// only in ActivationPlay.
  /// </summary>
  System.Action<bool> Autentific_callback;

  //other gameObjects
  public GameObject block_wc_icon;
  public GameObject panel_buy_icon;
  public GameObject Now_Game_Panel;
  public GameObject prefab_Now_Game_Panel;
  public GameObject btn_buy_icon;
  public GameObject btn_cancel_icn;
  public GameObject Panel_preload_leader;
  public GameObject Find_Panel;
  public GameObject Prefab_Invite;
  public GameObject Panel_main;
  public GameObject Panel_load;
  public GameObject Panel_Play;
  public GameObject Panel_Error;
  public GameObject Btn_play_randome;
  public GameObject btn_play_frend;
  public GameObject btn_findplayer;
  public GameObject btn_leaderboard;
  public GameObject btn_invite;
  public GameObject Prfab_New_invite;

  //personal text
  public Text t_time_find_label;
  public Text t_name_player;
  public Text t_player_stat;
  public Text t_my_rate_text;

  //main buttons
  public Button btn_wg;
  public Button btn_mp;
  public Button btn_fight;
  public Button btn_exit;

  //Main Audio
  public AudioClip new_invite_has;
  public AudioClip GameisReady;

  //Localizated text
  public Text t_logo_set_prof;
  public Text t_name_buy_icon;
  public Text t_mp_label_load;
  public Text t_mp_label_no_innet;
  public Text t_mp_label_t_mp_label_retry_connect;
  public Text t_mp_label_leaders;
  public Text t_mp_label_achiv;
  public Text t_mp_label_invite;
  public Text t_mp_label_find_random;
  public Text t_mp_label_find_frend;
  public Text t_mp_label_find_cancel_btn;
  public Text t_mp_label_proces_finding;
  public Text t_label_leadersList;

  //Variables
  float sec;
  int secfind;
  bool FindGame;

  //select icon id
  int nowiconselect;
  public Image ic_mp_player;
  public GameObject Pref_icon_selecter;
  /// <summary>
  /// Prices indexed by the same icon id used for ArrayMpIcon; a price of 0 or less means the icon
  /// is free.
  /// </summary>
  public int[] ArrayPriceIcon;

  public void Press_Update_game () {
  Application.OpenURL("https://play.google.com/store/apps/details?id=com.BridaLin.WG");
  }

  //Starting in this script
  public void Start () {
    multiplay_mainpanel = this;

    // Must run before the dropdown is read, since it rebuilds the options of LocalPlayMp.
    Localized();

    t_name_player.text = string.Empty;
    t_player_stat.text = string.Empty;

    if (Application.internetReachability == NetworkReachability.NotReachable) {
      Panel_Play.SetActive(false);
      Panel_Error.SetActive(true);
      Panel_load.SetActive(false);
    }
    else {
      Panel_Play.SetActive(false);
      Panel_Error.SetActive(false);
      Panel_load.SetActive(true);
      ActivationPlay();
      Update_Invite_List();
    }
    // A missing key returns 0, so a player with no saved choice gets icon 0.
    nowiconselect = PlayerPrefs.GetInt("icmp");
    ic_mp_player.sprite = Pref_icon_selecter.GetComponent<Panel_Select_Icons>().ArrayMpIcon[nowiconselect];
  }

  //if Game found
  public void GameFind () {
    // Stops the timer and unlocks the buttons first, then opens the ready panel with the sector
    // chosen by get_local_find.
    StopFinfing();
    Now_Game_Panel = Instantiate(prefab_Now_Game_Panel);
    Now_Game_Panel.GetComponent<GameIsReady_Scripts>().activate_panel(local_to_play);
    Asource.PlayOneShot(GameisReady);
  }

  //Find any available game
  public void Press_play_random () {
    Multiplayer_Listener.CreateQuickGame();
    StartFinding();
    get_local_find();
  }

  // to find game input local game
  public int local_to_play;
  public int build_ver;
  public Dropdown LocalPlayMp;

  void get_local_find () {
    // Option 0 is the extra entry added first in Localized, so option n maps to sector n-1, e.g.
    // value 3 gives sector 2; value 0 gives -1, which is replaced by a random sector from 0 to 16,
    // as the upper bound is exclusive.
    local_to_play = LocalPlayMp.value - 1;
    if (local_to_play < 0) {
      local_to_play = Random.Range(0, 17);
    }
  }

  //Find a user in your friends list
  public void Press_play_frend () {
    // Unlike the random search, this neither starts the timer nor locks the buttons.
    Multiplayer_Listener.CreateWithInvitationScreen();
    get_local_find();
  }

  //Start timer
  void StartFinding () {
    secfind = 0;
    FindGame = true;
    t_time_find_label.text = "00:00";
    btn_wg.interactable = false;
    btn_mp.interactable = false;
    btn_fight.interactable = false;
    btn_exit.interactable = false;
    Find_Panel.SetActive(true);
  }

  //stop timer
  void StopFinfing () {
    secfind = 0;
    FindGame = false;
    t_time_find_label.text = "00:00";
    btn_wg.interactable = true;
    btn_mp.interactable = false;
    btn_fight.interactable = true;
    btn_exit.interactable = true;
    Find_Panel.SetActive(false);
  }

  //Update
  void Update () {
    if (FindGame) {
      // After each full second the accumulator resets to 0 and drops the overshoot; secfind wraps
      // after 59, so the label only ever shows 00:00 to 00:59, e.g. 7 becomes 00:07.
      sec += Time.deltaTime;
      if (sec >= 1) {
        sec = 0;
        secfind++;
        if (secfind > 59) secfind = 0;
        string sec_s = string.Empty + secfind;
        if (secfind < 10) sec_s = "0" + secfind;
        t_time_find_label.text = "00:" + sec_s;
      }
    }
  }

  //tr - Localized text
  void Localized () {
    //Панель Основная ///LOADING
    t_mp_label_load.text = mm_main_scripts.MainMenuClass.EventText[110]; ///LOADING...
    t_mp_label_no_innet.text = mm_main_scripts.MainMenuClass.EventText[111]; ///NO INTERNET CONNECTION!
    t_mp_label_t_mp_label_retry_connect.text = mm_main_scripts.MainMenuClass.EventText[112];//RETRY CONNECTION

    t_mp_label_leaders.text = mm_main_scripts.MainMenuClass.EventText[118];//"LEADERBOARD";
    t_mp_label_achiv.text = mm_main_scripts.MainMenuClass.EventText[119];//"ACHIEVEMENTS";
    t_mp_label_invite.text = mm_main_scripts.MainMenuClass.EventText[120];//"INVITES";
    // Both search labels join a title and a smaller subtitle with rich-text size tags.
    t_mp_label_find_random.text = mm_main_scripts.MainMenuClass.EventText[121]+"\n<size=7>"+mm_main_scripts.MainMenuClass.EventText[122]+"</size>";//"RANDOM PLAYER";
    t_mp_label_find_frend.text = mm_main_scripts.MainMenuClass.EventText[123]+"\n<size=7>"+mm_main_scripts.MainMenuClass.EventText[124]+"</size>";//"FOUND OPPONENT";
    t_mp_label_find_cancel_btn.text = mm_main_scripts.MainMenuClass.EventText[125];//"CANCEL";
    t_mp_label_proces_finding.text = mm_main_scripts.MainMenuClass.EventText[126];//"FINDING";
    t_label_leadersList.text = mm_main_scripts.MainMenuClass.EventText[127];//"LOADING...";
    t_my_rate_text.text = mm_main_scripts.MainMenuClass.EventText[127];//"LOADING...";
    t_logo_set_prof.text = mm_main_scripts.MainMenuClass.EventText[146];//"PROFILE PHOTO";


    // vars for locale
    LocalPlayMp.options.Clear();
    // The first option uses EventText[5] and means no specific sector to get_local_find; the rest
    // follow AllSectorarray order, which the index shift there relies on.
    LocalPlayMp.options.Add (new Dropdown.OptionData(mm_main_scripts.MainMenuClass.EventText[5].ToUpper()));
    for (int i=0;i<mm_main_scripts.MainMenuClass.AllSectorarray.Length;i++) {
      LocalPlayMp.options.Add (new Dropdown.OptionData(mm_main_scripts.MainMenuClass.AllSectorarray[i].NameSector.ToUpper()));
    }
    LocalPlayMp.value = 0;
  }

  //Update_Invite_List
  public void Update_Invite_List () {
    //Destroy all invite prefsb exept 0 element
    foreach(Transform child in Prefab_Invite.transform.parent) {
      // Only active children are destroyed, so the Prefab_Invite template survives only while it
      // stays inactive.
      if (child.gameObject.activeSelf) Destroy(child.gameObject);
    }

    //Pos Local for new invite prefab
    float YposLocalprefinvite = -5f;
    // Rows are placed 37 units apart, starting at y = -5: three invitations land at -5, -42 and
    // -79.
    PlayGamesPlatform.Instance.RealTime.GetAllInvitations((invites) => {
      //Now check invite list
      foreach (Invitation invite in invites) {
         //Create invite prefab
        GameObject CreatedPrefab = Instantiate(Prefab_Invite);
        CreatedPrefab.transform.SetParent(Prefab_Invite.transform.parent);
        CreatedPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, YposLocalprefinvite);
        CreatedPrefab.transform.localScale = new Vector2(1f, 1f);
        YposLocalprefinvite-=37;

        //Send invite info to prefab
        CreatedPrefab.GetComponent<invitePref_scripts>().activate_obj(invite.InvitationId, invite.Inviter.DisplayName);
      }
    });
  }

  //Open achivements page
  public void Press_Open_Achivenment () {
    PlayGamesPlatform.Instance.ShowAchievementsUI();
  }

  //Delcline all invite use this
  public void Decline_all () {
    PlayGamesPlatform.Instance.RealTime.GetAllInvitations((invites) => {
      foreach (Invitation invite in invites) {
        Multiplayer_Listener.DeclineInvite(invite.InvitationId);
      }
   });
    Update_Invite_List();
  }





  //Try to Find connection second time
  public void Press_try () {
    if (Application.internetReachability == NetworkReachability.NotReachable) {
      Panel_Play.SetActive(false);
      Panel_Error.SetActive(true);
      Panel_load.SetActive(false);
    }
    else {
      // Unlike Start, this shows the play panel at once instead of the load panel while
      // authentication runs.
      Panel_Play.SetActive(true);
      Panel_Error.SetActive(false);
      Panel_load.SetActive(false);
      ActivationPlay();
    }
  }







  //Config humster for play games
  public void ActivationPlay () {
    // Routes incoming invitations to OnInvitationReceived and enables saved games; the instance is
    // initialized and activated before Authenticate is called.
    PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
    .WithInvitationDelegate(OnInvitationReceived)
    .EnableSavedGames()
    .Build();
    PlayGamesPlatform.InitializeInstance(config);
    PlayGamesPlatform.Activate();

    Autentific_callback = (bool success) => {
        if (success == true) {
          Panel_Play.SetActive(true);
          Panel_Error.SetActive(false);
          Panel_load.SetActive(false);
          LoadingPlayerData();
        }
        else{
          Panel_Play.SetActive(false);
          Panel_Error.SetActive(true);
          Panel_load.SetActive(false);
        }
    };
    // The second argument, false, asks for a non-silent sign-in.
    PlayGamesPlatform.Instance.Authenticate(Autentific_callback, false);
  }

  void LoadingPlayerData () {
    //passport
    t_name_player.text = string.Empty + Social.localUser.userName;
    // Runs only after a successful sign-in; Update_Invite_List is called again here now that the
    // player is signed in.
    GetLevel();
    GetMyRating();
    LoadLeaderboard();
    Update_Invite_List();
  }

  //Get Level of player profile
  void GetLevel () {
    int NowLevel = 0;
    int NowTextIdlevel = 0;
    int nexpnow = 0;

    // Each full 1000 experience above 1000 adds a level: 2500 gives level 2 with 500 left for the
    // slider, while exactly 1000 stays at level 0 with 1000.
    nexpnow = PlayerPrefs.GetInt("pfexp");
          //Проверка какое звание
    while (nexpnow > 1000) {
      NowLevel++;
      nexpnow-=1000;
    }
    sl_exp.value = nexpnow;
    // Rank text is EventText[78 + id]: levels 0-3 use 78, 4-7 use 79, 8-10 use 80, 11-15 use 81,
    // and 16 and up use 82.
    if (NowLevel > 3)   NowTextIdlevel = 1;
    if (NowLevel > 7)  NowTextIdlevel = 2;
    if (NowLevel > 10)  NowTextIdlevel = 3;
    if (NowLevel > 15)  NowTextIdlevel = 4;
    if (NowLevel > 25)  NowTextIdlevel = 4; //Legend is the last rank text (78..82)
    t_player_stat.text = (mm_main_scripts.MainMenuClass.EventText[78+NowTextIdlevel] + "\n" + mm_main_scripts.MainMenuClass.EventText[76]+" "+ NowLevel).ToUpper();
    PlayerPrefs.SetInt("pllvl", NowLevel);
  }

  //Get Personal Rating
  public void GetMyRating () {
    long RateLong = 0;
    // A player-centered query for one row puts the player's own entry in PlayerScore; the label
    // updates when the async result arrives.
    PlayGamesPlatform.Instance.LoadScores ("YOUR_LEADERBOARD_ID", LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data_score) => {
      RateLong = data_score.PlayerScore.value;
      t_my_rate_text.text = (mm_main_scripts.MainMenuClass.EventText[138]+"\n<color=silver><size=15>"+RateLong+"</size></color>").ToUpper(); //MY SCORE:
    });
  }

  //Load Leaderboard all data
  public void LoadLeaderboard () {
    Panel_preload_leader.SetActive(true);
    t_label_leadersList.text = string.Empty;
    // Loads the top ten all-time public scores; names need a second async lookup by user id, so
    // the preload panel stays up until the users load.
    PlayGamesPlatform.Instance.LoadScores ("YOUR_LEADERBOARD_ID", LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (data_score) => {
      TopNames = new string[data_score.Scores.Length];
      TopScore = new long[data_score.Scores.Length];
      userIds = new string[data_score.Scores.Length];

        for (int i=0;i<data_score.Scores.Length;i++) {
          TopScore[i] = data_score.Scores[i].value;
          userIds[i] = data_score.Scores[i].userID;
        }

        Social.LoadUsers(userIds, (users) => {
        for (int i=0;i<data_score.Scores.Length;i++) {
          t_label_leadersList.text = t_label_leadersList.text + "<size=8><color=orange>"+(i+1)+".</color> " + users[i].userName + "\n</size><color=grey>" + mm_main_scripts.MainMenuClass.EventText[139] + " " + TopScore[i] + "</color>" + "\n\n";
          // ToUpper is applied to the whole accumulated text on each pass.
          t_label_leadersList.text = t_label_leadersList.text.ToUpper();
        }
        Panel_preload_leader.SetActive(false);
        });
    });
  }

  //PressAbort
  public void press_abort_game () {
    // Leaves the room being matched into; StopFinfing then resets the timer and the buttons.
    PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    Find_Panel.SetActive(false);
    StopFinfing();
  }

  //-------------------------  if Enemy Leave this game
  public void enemy_abort_game() {
    // The ready panel exists only after GameFind, hence the check.
    if (Now_Game_Panel) Destroy(Now_Game_Panel);
    PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    StopFinfing();
  }

  //Sign innn
  public void Sign_Inn () {
    // Reuses the callback built in ActivationPlay, so ActivationPlay must have run first.
    PlayGamesPlatform.Instance.Authenticate(Autentific_callback, false);
  }

  //New invite
  public AudioSource Asource;
  /// <summary>
  /// shouldAutoAccept is not used; the whole list is rebuilt from the server rather than the single
  /// invitation being added.
  /// </summary>
  public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept){
    Update_Invite_List();
    Asource.PlayOneShot(new_invite_has);
  }

  //SignOut
  public void Sign_Out () {
    PlayGamesPlatform.Instance.SignOut();
  }

  //select icon id
  public void Press_Buy_Icon () {
    // reload_main_money gets the negative price and its bool decides the outcome: on success the
    // icon is equipped and marked owned under icmp_<id>, otherwise EventText[21] replaces the
    // price text.
    if (mm_main_scripts.MainMenuClass.reload_main_money(-ArrayPriceIcon[nowiconselect])) {
      press_close_buy_icon();
      PlayerPrefs.SetInt("icmp", nowiconselect);
      PlayerPrefs.SetInt("icmp_"+nowiconselect, 1);
      ic_mp_player.sprite = Pref_icon_selecter.GetComponent<Panel_Select_Icons>().ArrayMpIcon[nowiconselect];
    }
    else {
      t_name_buy_icon.text = mm_main_scripts.MainMenuClass.EventText[21];
    }
  }

  public void Pres_show_shop_icon () {
    // The blocking overlay is hidden only when check_fo_wchv returns true.
    if (MainMethods_Scripts.check_fo_wchv()) {
      block_wc_icon.SetActive(false);
    }
  }

  public void press_close_buy_icon () {
    panel_buy_icon.SetActive(false);
  }

  /// <summary>
  /// Stores the id so that Press_Buy_Icon buys this icon; a paid icon is equipped only if
  /// icmp_&lt;id&gt; exists, otherwise its price is shown in the buy panel, and a free icon is
  /// equipped directly.
  /// </summary>
  public void press_to_icon (int idicon=0) {
    nowiconselect = idicon;
    if (ArrayPriceIcon[nowiconselect] > 0) {
      if (PlayerPrefs.HasKey("icmp_"+nowiconselect)) {
          ic_mp_player.sprite = Pref_icon_selecter.GetComponent<Panel_Select_Icons>().ArrayMpIcon[nowiconselect];
          PlayerPrefs.SetInt("icmp", nowiconselect);
          press_close_buy_icon ();
      }
      else {
        t_name_buy_icon.text = mm_main_scripts.MainMenuClass.EventText[136]+" "+ArrayPriceIcon[nowiconselect];
        panel_buy_icon.SetActive(true);
      }
    }
    else {
      ic_mp_player.sprite = Pref_icon_selecter.GetComponent<Panel_Select_Icons>().ArrayMpIcon[nowiconselect];
      PlayerPrefs.SetInt("icmp", nowiconselect);
      press_close_buy_icon ();
    }
  }


  //Levels
  public Slider sl_exp;

}
