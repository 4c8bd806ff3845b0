// Stand-in for the Google Play Games plugin's real-time multiplayer (GooglePlayGames.BasicApi.Multiplayer): rooms live in
// this process. The local player creates a waiting room or accepts an invitation; the other participants are RemotePlayers
// (see RemotePlayer.cs) that a test or the host plays. Everything is delivered at once, on the calling thread.
// Not the real service.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public sealed class Participant
    {
        internal Participant(string participantId, string displayName)
        {
            ParticipantId = participantId;
            DisplayName = displayName;
        }

        public string ParticipantId { get; private set; }
        public string DisplayName { get; private set; }

        public override string ToString() { return DisplayName + " (" + ParticipantId + ")"; }
    }

    public sealed class Invitation
    {
        internal Invitation(string invitationId, Participant inviter, Room room)
        {
            InvitationId = invitationId;
            Inviter = inviter;
            Room = room;
        }

        public string InvitationId { get; private set; }
        public Participant Inviter { get; private set; }

        internal Room Room { get; private set; }
    }

    // What the game implements to hear from its room.
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public interface IRealTimeMultiplayerClient
    {
        void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
        void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
        void GetAllInvitations(Action<Invitation[]> callback);
        void AcceptFromInbox(RealTimeMultiplayerListener listener);
        void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener);
        void DeclineInvitation(string invitationId);
        void SendMessageToAll(bool reliable, byte[] data);
        List<Participant> GetConnectedParticipants();
        Participant GetSelf();
        void LeaveRoom();
    }

    // One side of a room: the local player (through the game's listener) or a RemotePlayer.
    internal interface IRoomMember
    {
        Participant Participant { get; }
        Room Room { get; set; }
        void PeersConnected(string[] participantIds);
        void RoomConnected();
        void PeerLeft(Participant participant);
        void MessageReceived(bool reliable, string senderId, byte[] data);
    }

    internal sealed class Room
    {
        internal readonly int Needed;    // participants for the room to connect (min opponents + 1)
        internal readonly int Capacity;  // max opponents + 1
        internal readonly List<IRoomMember> Members = new List<IRoomMember>();
        internal bool Connected;
        internal Invitation OpenInvitation;
        internal readonly RealTimeClient Client;

        internal Room(RealTimeClient client, uint minOpponents, uint maxOpponents)
        {
            Client = client;
            Needed = (int)minOpponents + 1;
            Capacity = (int)maxOpponents + 1;
        }

        internal bool Waiting { get { return !Connected && Members.Count < Capacity; } }

        // The same order for every participant: by participant id.
        internal List<Participant> Participants()
        {
            return Members.Select(m => m.Participant).OrderBy(p => p.ParticipantId, StringComparer.Ordinal).ToList();
        }

        internal float Progress { get { return Math.Min(100f, 100f * Members.Count / Needed); } }

        // Adds a member and tells everyone: the others hear of a new peer; when enough have joined, everyone hears that
        // the room is connected (a member joining an already connected room hears it too).
        internal static void Join(Room room, IRoomMember member)
        {
            var others = room.Members.ToList();
            room.Members.Add(member);
            member.Room = room;
            bool connectsNow = !room.Connected && room.Members.Count >= room.Needed;
            if (connectsNow) room.Connected = true;

            foreach (var other in others) other.PeersConnected(new[] { member.Participant.ParticipantId });
            if (others.Count > 0) member.PeersConnected(others.Select(o => o.Participant.ParticipantId).ToArray());
            if (connectsNow) foreach (var m in room.Members.ToList()) m.RoomConnected();
            else if (room.Connected) member.RoomConnected();
        }

        // Removes a member; those still in the room hear that it left. An invitation the room still had open is withdrawn.
        internal static void Leave(Room room, IRoomMember member)
        {
            if (!room.Members.Remove(member)) return;
            member.Room = null;
            if (room.OpenInvitation != null) room.Client.Withdraw(room.OpenInvitation);
            foreach (var other in room.Members.ToList()) other.PeerLeft(member.Participant);
        }

        internal static void Send(Room room, IRoomMember sender, bool reliable, byte[] data)
        {
            foreach (var other in room.Members.ToList())
                if (!ReferenceEquals(other, sender) && ReferenceEquals(other.Room, room))
                    other.MessageReceived(reliable, sender.Participant.ParticipantId, (byte[])data.Clone());
        }
    }

    internal sealed class RealTimeClient : IRealTimeMultiplayerClient
    {
        readonly PlayGamesPlatform platform;
        readonly List<Invitation> invitations = new List<Invitation>();
        LocalMember self;
        int nextInvitation = 1;

        internal RealTimeClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        // The local player's room when it is still waiting for participants (null otherwise).
        internal Room WaitingRoom
        {
            get { return self != null && self.Room != null && self.Room.Waiting ? self.Room : null; }
        }

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            CreateRoom(minOpponents, maxOpponents, listener);
        }

        // The real one shows a screen to pick friends to invite; here the room waits for a RemotePlayer to join it.
        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            CreateRoom(minOpponents, maxOpponents, listener);
        }

        void CreateRoom(uint minOpponents, uint maxOpponents, RealTimeMultiplayerListener listener)
        {
            if (listener == null) return;
            if (!platform.SignedIn || minOpponents == 0 || minOpponents > maxOpponents)
            {
                listener.OnRoomConnected(false);
                return;
            }
            LeaveRoom();
            var room = new Room(this, minOpponents, maxOpponents);
            var member = self = new LocalMember(listener, LocalParticipant());
            room.Members.Add(member);
            member.Room = room;
            listener.OnRoomSetupProgress(room.Progress);
        }

        public void GetAllInvitations(Action<Invitation[]> callback)
        {
            if (callback == null) return;
            callback(platform.SignedIn ? invitations.ToArray() : new Invitation[0]);
        }

        // The real one shows the invitation inbox; here the player picks the oldest pending invitation (none: no room).
        public void AcceptFromInbox(RealTimeMultiplayerListener listener)
        {
            if (listener == null) return;
            if (!platform.SignedIn || invitations.Count == 0)
            {
                listener.OnRoomConnected(false);
                return;
            }
            AcceptInvitation(invitations[0].InvitationId, listener);
        }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
        {
            if (listener == null) return;
            var invitation = invitations.FirstOrDefault(i => i.InvitationId == invitationId);
            if (!platform.SignedIn || invitation == null)
            {
                listener.OnRoomConnected(false);
                return;
            }
            invitations.Remove(invitation);
            invitation.Room.OpenInvitation = null;
            LeaveRoom();
            self = new LocalMember(listener, LocalParticipant());
            Room.Join(invitation.Room, self);
        }

        // The inviter's room closes: its members are out of it.
        public void DeclineInvitation(string invitationId)
        {
            var invitation = invitations.FirstOrDefault(i => i.InvitationId == invitationId);
            if (invitation == null) return;
            invitations.Remove(invitation);
            var room = invitation.Room;
            room.OpenInvitation = null;
            foreach (var member in room.Members.ToList()) member.Room = null;
            room.Members.Clear();
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
            if (self == null || self.Room == null || data == null) return;
            Room.Send(self.Room, self, reliable, data);
        }

        // Everyone in the local player's room, the local player included, ordered by participant id (empty: no room).
        public List<Participant> GetConnectedParticipants()
        {
            return self != null && self.Room != null ? self.Room.Participants() : new List<Participant>();
        }

        // The local player's participant in its room (null: no room).
        public Participant GetSelf()
        {
            return self != null && self.Room != null ? self.Participant : null;
        }

        // The others hear that the local player left; then the game's listener hears OnLeftRoom. No room: nothing happens.
        public void LeaveRoom()
        {
            if (self == null || self.Room == null) return;
            var member = self;
            Room.Leave(member.Room, member);
            member.Listener.OnLeftRoom();
        }

        // A RemotePlayer's new room for two, with an invitation to the local player.
        internal Invitation Invite(RemotePlayer inviter)
        {
            var room = new Room(this, 1, 1);
            Room.Join(room, inviter);
            var invitation = new Invitation("inv_" + nextInvitation++, inviter.Participant, room);
            room.OpenInvitation = invitation;
            invitations.Add(invitation);
            var received = platform.InvitationDelegate;
            if (platform.SignedIn && received != null) received(invitation, false);
            return invitation;
        }

        internal void Withdraw(Invitation invitation)
        {
            invitations.Remove(invitation);
            invitation.Room.OpenInvitation = null;
        }

        Participant LocalParticipant()
        {
            return new Participant("p_" + platform.localUser.id, platform.localUser.userName);
        }

        sealed class LocalMember : IRoomMember
        {
            internal readonly RealTimeMultiplayerListener Listener;

            internal LocalMember(RealTimeMultiplayerListener listener, Participant participant)
            {
                Listener = listener;
                Participant = participant;
            }

            public Participant Participant { get; private set; }
            public Room Room { get; set; }

            public void PeersConnected(string[] participantIds) { Listener.OnPeersConnected(participantIds); }

            public void RoomConnected()
            {
                Listener.OnRoomSetupProgress(100f);
                Listener.OnRoomConnected(true);
            }

            public void PeerLeft(Participant participant)
            {
                Listener.OnParticipantLeft(participant);
                Listener.OnPeersDisconnected(new[] { participant.ParticipantId });
            }

            public void MessageReceived(bool reliable, string senderId, byte[] data)
            {
                Listener.OnRealTimeMessageReceived(reliable, senderId, data);
            }
        }
    }
}
