/*
 * Connects Google Play Games real-time multiplayer to the game. Static helpers create or join a
 * one-opponent room, always passing one shared listener instance, so every room callback lands
 * here. send_message broadcasts a UTF-8 string. Incoming bytes are decoded and routed by
 * AcceptNewData, which splits on '&' and uses the first field as a command tag. Each tag is handed
 * to the match object, the scene controller or the main menu panel. Room events are forwarded too:
 * a successful connection starts the ready flow, and leaving or a peer disconnect notifies the
 * match object if one exists.
 */
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

public class Multiplayer_Listener : RealTimeMultiplayerListener
{
    private static Dictionary<string, int> ParticipantIndexes;
    /// <summary>
    /// The one instance handed to every create, accept and inbox call.
    /// </summary>
    private static Multiplayer_Listener Listentr = new Multiplayer_Listener();
    /// <summary>
    /// Fields are taken by fixed position per tag, and int.Parse and float.Parse throw on
    /// non-numeric text. For example, "stp&amp;W12" stops warrior W12.
    /// </summary>
    public static void AcceptNewData(string Message = "")
    {
        var data_dec = Message.Split('&');
        string WID = string.Empty;
        int InNumber = 0;

        switch (data_dec[0])
        {
            // Fields 2 and 3 are parsed as floats; "wp&W3&1.5&-2" passes W3, 1.5 and -2.
            case "wp":
                //Update to remote player's position
                WID = data_dec[1];
                float vel_x = float.Parse(data_dec[2]);
                float vel_y = float.Parse(data_dec[3]);
                Loader.MlGo.set_new_warrior_position(WID, vel_x, vel_y);
                break;
            case "nmp":
                //New move target of a remote warrior
                WID = data_dec[1];
                float n_vel_x = float.Parse(data_dec[2]);
                float n_vel_y = float.Parse(data_dec[3]);
                Loader.MlGo.set_warrior_new_move_position(WID, n_vel_x, n_vel_y);
                break;
            case "crtsq":
                //Create Squad
                InNumber = int.Parse(data_dec[1]);
                WID = data_dec[6];
                string NewSqUID = data_dec[7];
                CreaterSqClass CSC = new CreaterSqClass();
                CSC.NameSq = MainMethods_Scripts.get_squade_name();
                CSC.Warrior_Array_idsrank[0] = int.Parse(data_dec[2]);
                CSC.Warrior_Array_idsrank[1] = int.Parse(data_dec[3]);
                CSC.Warrior_Array_idsrank[2] = int.Parse(data_dec[4]);
                CSC.Warrior_Array_idsrank[3] = int.Parse(data_dec[5]);

                Loader.msc.Create_Online_Squade(CSC, InNumber, WID, NewSqUID);
                break;
            case "adw":
                //Added Warrior to squade
                string SqUID = data_dec[1];
                int GroupId = int.Parse(data_dec[2]);
                int WarriorSlot = int.Parse(data_dec[3]);
                string WarriorUID = data_dec[4];
                int RankId = int.Parse(data_dec[5]);
                Loader.msc.online_added_warrior_to_squade(SqUID, GroupId, WarriorSlot, WarriorUID, RankId);
                break;
            case "stp":
                //Stop moving
                WID = data_dec[1];
                Loader.MlGo.set_warrior_stop_move(WID);
                break;
            case "str":
                //Start to move
                WID = data_dec[1];
                Loader.MlGo.set_warrior_start_move(WID);
                break;
            case "lcc":
                //Local capture
                int S_ID = int.Parse(data_dec[1]);
                int Com_ID = int.Parse(data_dec[2]);
                int local_ID = int.Parse(data_dec[1]);
                Loader.msc.Local_Captured(S_ID, Com_ID, local_ID, true);
                break;
            case "mic":
                //Enemy icon
                int icon_id = int.Parse(data_dec[1]);
                int pl_lvl = int.Parse(data_dec[2]);
                Loader.MlGo.i_get_enemy_icon(icon_id, pl_lvl);
                break;
            case "mgd":
                //Game is Redy
                int sector_id = int.Parse(data_dec[1]);
                int b_id = int.Parse(data_dec[2]);
                mm_multiplayer_scripts.multiplay_mainpanel.Now_Game_Panel.GetComponent<GameIsReady_Scripts>().enemy_is_readys(sector_id, b_id);
                break;
            case "mel":
                //Enemy aborted the game
                mm_multiplayer_scripts.multiplay_mainpanel.enemy_abort_game();
                break;
            case "enhsel":
                //have selected
                int get_id = int.Parse(data_dec[1]);
                int sel_type = int.Parse(data_dec[2]);
                Loader.MlGo.ConfigPanel.GetComponent<MultiplayerGame_Configurator_script>().enemy_send_finish_selecting(get_id, sel_type);
                break;
            case "los":
                //Enemy lost
                Loader.MlGo.i_win_game();
                break;
            case "newbs":
                //Создать базу врага
                int base_local = int.Parse(data_dec[1]);
             int   base_gp = int.Parse(data_dec[2]);
                Loader.msc.set_new_base(base_gp, base_local, true);
                break;
            case "watk":
                //Warrior Attack spawn
                string A_Id = data_dec[1];
                string A_Target = data_dec[2];
                Loader.MlGo.set_warrior_attack(A_Id, A_Target);
                break;
            case "sqn":
                WID = data_dec[1];
                string NameS = data_dec[2];
                Loader.MlGo.set_new_squadename(WID, NameS);
                break;
            case "wded":
                WID = data_dec[1];
                Loader.MlGo.set_squade_dead(WID);
                break;
            case "chat":
                int mes_id = int.Parse(data_dec[1]);
                string mes_text = data_dec[2];
                Loader.MlGo.set_message_to_chat(mes_id, mes_text);
                break;
            case "wn":
                WID = data_dec[1];
                int w_id = int.Parse(data_dec[2]);
                Loader.MlGo.set_new_weapon_to_warrior(WID, w_id);
                break;
            case "ar":
                WID = data_dec[1];
                int a_id = int.Parse(data_dec[2]);
                Loader.MlGo.set_new_arm_to_warrior(WID, a_id);
                break;
            case "h1":
                WID = data_dec[1];
                int hp = int.Parse(data_dec[2]);
                Loader.MlGo.set_new_hp_to_warrior(WID, hp);
                break;
            // Unknown tags are ignored.
            default: break;
        }
    }
    /// <summary>
    /// Only the plain string is sent, so both sides must agree on the tag layout. reliablemes
    /// defaults to false, meaning unreliable delivery unless true is passed.
    /// </summary>
    public static void send_message(string Message = "", bool reliablemes = false)
    {
        byte[] dataToSend = Encoding.UTF8.GetBytes(Message);
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliablemes, dataToSend);
    }
    //Quick game
    public static void CreateQuickGame() { PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, 0, Listentr); }
    /// <summary>
    /// Создать игру режим приглашения
    /// </summary>
    public static void CreateWithInvitationScreen() { PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(1, 1, 0, Listentr); }
    /// <summary>
    /// Ответь на приглашение Code with update screen
    /// </summary>
    public static void AcceptFromInbox() { PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(Listentr); }
    /// <summary>
    /// Joins through the same shared listener, so room events after accepting arrive in this class.
    /// </summary>
    public static void AcceptInvitation(string invitationId) { PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitationId, Listentr); }
    /// <summary>
    /// Declines the invitation, then refreshes the menu's invite list.
    /// </summary>
    public static void DeclineInvite(string invitationId)
    {
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(invitationId);
        mm_multiplayer_scripts.multiplay_mainpanel.Update_Invite_List();
    }
    //
    // RealTimeMultiplayerListener implementation
    //
    public void OnRoomSetupProgress(float percent)
    {
    }
    /// <summary>
    /// Called when the room has been created
    /// </summary>
    /// <param name="success"></param>
    public void OnRoomConnected(bool success)
    {
        // A failed connection does nothing here; success moves the menu on through GameFind.
        if (success) mm_multiplayer_scripts.multiplay_mainpanel.GameFind();
    }
    /// <summary>
    /// Called when we have left the room
    /// </summary>
    public void OnLeftRoom()
    {
       // Loader.MlGo is checked for null so leaving from the menu, outside a match, does nothing.
       if(Loader.MlGo != null)
       {
          Loader.MlGo.i_leave_game();
        }
    }
    /// <summary>
    /// Called when other peoples connect to the room
    /// </summary>
    /// <param name="peers"></param>
    public void OnPeersConnected(string[] peers)
    {
    }
    /// <summary>
    /// Called when other peoples disconnect from the room
    /// </summary>
    /// <param name="participant"></param>
    public void OnParticipantLeft(Participant participant)
    {
    }

    /// <summary>
    /// Any peer disconnect is treated as the enemy leaving the match.
    /// </summary>
    public void OnPeersDisconnected(string[] peers)
    {
        if (Loader.MlGo != null)
        {
            Loader.MlGo.enemy_leave_game();
        }
    }
    //когда мы получили данные
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        // Decodes with UTF-8, matching send_message, and hands the text to the tag dispatcher.
        string message = Encoding.UTF8.GetString(data);
        AcceptNewData(message);
    }
}
