// Stand-in only, no counterpart in the Google Play Games plugin: the other player of a real-time match, played by a test
// or by the host's typed commands. It invites the local player or joins the local player's waiting room, sends messages
// to the local player's listener (OnRealTimeMessageReceived) at once on the calling thread, keeps what it receives, and
// leaves. Messages are text in UTF-8, as the game's Multiplayer_Listener encodes and decodes them. Not the real service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public sealed class RemotePlayer : IRoomMember
    {
        readonly List<string> receivedMessages = new List<string>();
        readonly List<byte[]> receivedData = new List<byte[]>();
        Room room;

        // playerId: the player's account id (its participant id is "p_" + playerId; participants are listed in the order
        // of their ids, and the first one is the host of the match); displayName: the name the game shows.
        public RemotePlayer(string playerId, string displayName)
        {
            if (string.IsNullOrEmpty(playerId)) throw new ArgumentException("A player id is needed.", "playerId");
            if (playerId == PlayGamesPlatform.LocalPlayerId) throw new ArgumentException("That is the local player's id.", "playerId");
            PlayerId = playerId;
            DisplayName = displayName ?? string.Empty;
            Participant = new Participant("p_" + playerId, DisplayName);
            PlayGamesPlatform.Instance.Register(this);
        }

        public string PlayerId { get; private set; }
        public string DisplayName { get; private set; }
        public Participant Participant { get; private set; }
        public string ParticipantId { get { return Participant.ParticipantId; } }

        public bool InRoom { get { return room != null; } }
        public bool RoomConnected { get { return room != null && room.Connected; } }

        // The invitation this player sent that the local player has not yet accepted or declined (null: none).
        public Invitation SentInvitation { get { return room != null ? room.OpenInvitation : null; } }

        // Everything received from the other participants, in order: as sent, and decoded as UTF-8 text.
        public IReadOnlyList<byte[]> ReceivedData { get { return receivedData; } }
        public IReadOnlyList<string> ReceivedMessages { get { return receivedMessages; } }

        public void ClearReceived()
        {
            receivedData.Clear();
            receivedMessages.Clear();
        }

        // Leaves any room it is in, opens a room for two and invites the local player to it: the invitation is listed by
        // GetAllInvitations and, if the local player is signed in, passed to the configured InvitationReceivedDelegate.
        public Invitation Invite()
        {
            Leave();
            var platform = PlayGamesPlatform.Instance;
            platform.Register(this);
            return platform.RealTimeClient.Invite(this);
        }

        // Joins the room the local player is waiting in (CreateQuickGame / CreateWithInvitationScreen), leaving any other
        // room first. False if the local player is not waiting in a room.
        public bool JoinWaitingRoom()
        {
            var platform = PlayGamesPlatform.Instance;
            platform.Register(this);
            var waiting = platform.RealTimeClient.WaitingRoom;
            if (waiting == null || ReferenceEquals(waiting, room)) return false;
            Leave();
            Room.Join(waiting, this);
            return true;
        }

        // Sends text (UTF-8) or bytes to every other participant in its room. False if nobody else is there.
        public bool Send(string message, bool reliable = true)
        {
            return Send(Encoding.UTF8.GetBytes(message ?? string.Empty), reliable);
        }

        public bool Send(byte[] data, bool reliable = true)
        {
            if (room == null || data == null) return false;
            bool anyone = room.Members.Any(m => !ReferenceEquals(m, this));
            Room.Send(room, this, reliable, data);
            return anyone;
        }

        // Leaves its room (the others hear OnParticipantLeft and OnPeersDisconnected); an invitation still open is withdrawn.
        public void Leave()
        {
            if (room != null) Room.Leave(room, this);
        }

        // Everyone in its room, itself included, in the same order the local player gets them (empty: no room).
        public List<Participant> GetConnectedParticipants()
        {
            return room != null ? room.Participants() : new List<Participant>();
        }

        // Puts a score of this player on a leaderboard (the best one is kept), as its own game would report it.
        public void ReportScore(long score, string leaderboardId)
        {
            if (leaderboardId == null) throw new ArgumentNullException("leaderboardId");
            var platform = PlayGamesPlatform.Instance;
            platform.Register(this);
            platform.StoreScore(PlayerId, leaderboardId, score);
        }

        internal void Detach()
        {
            room = null;
        }

        Room IRoomMember.Room
        {
            get { return room; }
            set { room = value; }
        }

        void IRoomMember.PeersConnected(string[] participantIds) { }
        void IRoomMember.RoomConnected() { }
        void IRoomMember.PeerLeft(Participant participant) { }

        void IRoomMember.MessageReceived(bool reliable, string senderId, byte[] data)
        {
            receivedData.Add(data);
            receivedMessages.Add(Encoding.UTF8.GetString(data));
        }
    }
}
