// A multiplayer match (MapMenuMode 2) through AWE_multiplayer and the in-process Photon stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    /// <summary>
    /// Looks the object up again on every access, so each test sees the one its own level load
    /// created. It is null when the level has none, as the last test expects.
    /// </summary>
    static AWE_multiplayer Mp => Play.Find<AWE_multiplayer>();
    /// <summary>
    /// The ability controller of the loaded level, found again on each access in the same way.
    /// </summary>
    static A_AbilProc Proc => Play.Find<A_AbilProc>();

    // The match level reached from the multiplayer menu, connected to the lobby.
    static void Online(System.Action setup = null)
    {
        // MapMenuMode is set inside the setup because Play.Level clears every static field first.
        // Setup runs after that reset and before level 3 loads, and the caller's setup runs after
        // the mode is set, so it can change further statics.
        Play.Level(3, () => { AWE_trueGlobal.MapMenuMode = 2; setup?.Invoke(); });
        // Two frames let level 3 start and join the lobby; the first test checks JoinedLobby right
        // after this.
        Play.Frames(2);
    }

    static void RandomMatch()
    {
        // Button 1 of the main window starts a random match. It joins an open room in the lobby
        // or, when there is none, creates one and becomes master.
        Play.Click(Mp.Buttona[1]);
        // Three frames give the join or create time to finish and the wait window time to show.
        Play.Frames(3);
    }

    // Master of a random room; a second player comes and the countdown runs out.
    static void MatchAsMaster(System.Action setup = null)
    {
        // No room is added first, so the random match creates one and this client is master.
        Online(setup);
        RandomMatch();
        PhotonServer.RemoteJoins("Rival");
        // After the join the wait timer is about 3 s (see the third test), so 4 s are enough for
        // the match to begin.
        Play.Seconds(4);
    }

    /// <summary>
    /// Returns the most recent RPC of that name. If none was sent it gives the default tuple, whose
    /// null args and default target make the assertions fail.
    /// </summary>
    static (PhotonView view, string method, PhotonTargets target, object[] args) Sent(string method) =>
        PhotonServer.SentRPCs.LastOrDefault(r => r.method == method);

    [Fact]
    public void RandomMatchWithNoOpenRoomCreatesOneAndWaits()
    {
        Online();
        Assert.True(Mp.w_Main.isVisible);
        Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
        RandomMatch();
        // With no room in the lobby the client creates one: a fixed prefix and four digits as its
        // name, in myLobby, the game mode under C0, and room for two players.
        var room = PhotonServer.CurrentRoom;
        Assert.NotNull(room);
        Assert.Matches("^flRnkz2_[0-9]{4}$", room.name);
        Assert.Equal("myLobby", room.lobby.Name);
        Assert.Equal(AWE_trueGlobal.GameModeType, room.customProperties["C0"]);
        Assert.Equal(2, room.maxPlayers);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.True(Mp.w_Random.isVisible);
        // Ten seconds alone do not start the match: BeginWaitTimer stays at 7 and the player count
        // stays 1.
        Play.Seconds(10);
        Assert.False(AWE_trueGlobal.BeginMatch);
        Assert.Equal(7, A_AbilProc.BeginWaitTimer);
        Assert.Equal(1, AWE_multiplayer.PlayersCount);
        Assert.StartsWith("Looking for a player\n2:5", Mp.Labella[0].guiText.text);
        Play.NoErrors();
    }

    [Fact]
    public void CancellingTheWaitLeavesTheRoomForTheMainWindow()
    {
        Online();
        RandomMatch();
        // Button 3 of the wait window cancels: the room is left, the lobby connection stays and
        // the main window shows again.
        Play.Click(Mp.Buttona[3]);
        Play.Frames(2);
        Assert.True(Mp.w_Main.isVisible);
        Assert.Null(PhotonServer.CurrentRoom);
        Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
        Play.NoErrors();
    }

    [Fact]
    public void SecondPlayerJoiningLetsTheMasterStartTheMatch()
    {
        Online();
        RandomMatch();
        // The second player arriving is what makes the master send its settings and shorten the
        // wait to about 3 s.
        PhotonServer.RemoteJoins("Rival");
        Play.Frames(2);
        Assert.Equal(2, AWE_multiplayer.PlayersCount);
        Assert.Equal(3, A_AbilProc.BeginWaitTimer, 1);
        Assert.False(Mp.w_Random.isVisible);
        Assert.True(AWE_trueGlobal.PhotonMaster);
        // IsMultiplayer stays false on the master; the client test below expects it true on the
        // client.
        Assert.False(A_AbilProc.IsMultiplayer);
        // The master sends its mode and then the two teams' target points; the client stores the
        // last two as team1_MultyPoint and team2_MultyPoint.
        Assert.Equal(new object[] { AWE_trueGlobal.GameModeType, AWE_trueGlobal.team1_TargPoints, AWE_trueGlobal.team2_TargPoints }, Sent("MasterGameType").args);
        Assert.Equal(PhotonTargets.Others, Sent("SendServerInfo").target);
        Assert.Equal(new object[] { false }, Sent("SendPause").args);
        Assert.False(AWE_trueGlobal.BeginMatch);
        // 3.5 s outlasts the 3 s wait, so BeginMatch turns true only now.
        Play.Seconds(3.5f);
        Assert.True(AWE_trueGlobal.BeginMatch);
        Play.NoErrors();
    }

    [Fact]
    public void AbilityUsedLocallyIsSentAsItsRpcWithTheCursorPosition()
    {
        // Set before the load, so slot 0 holds ability type 0 with one use; the match then runs as
        // master.
        MatchAsMaster(() => { AWE_trueGlobal.SelectedAbilsType7[0] = 0; AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0] = 1; });
        Play.Click(Proc.AbilButtons[0]);
        // Pressing the slot's button arms it as InstrumentSlot 1, and the next click on the field
        // uses it.
        Assert.Equal(1, A_AbilProc.InstrumentSlot);
        // A point in screen pixels, 30% across and 60% up. The pointer rests there unpressed for a
        // frame so Cursor3D follows it before the click.
        float x = Screen.width * 0.3f, y = Screen.height * 0.6f;
        Input.SetPointer(x, y, false);
        Play.Frames(1);
        Play.ClickAt(x, y);
        var cursor = PlaneIntersect.Cursor3D;
        // The placement goes to the other player as PutMine with the cursor's x and z, and the
        // single use in slot 0 is spent, 1 to 0.
        var rpc = Sent("PutMine");
        Assert.Equal(PhotonTargets.Others, rpc.target);
        Assert.Equal(new object[] { cursor.x, cursor.z }, rpc.args);
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Play.NoErrors();
    }

    [Fact]
    public void RpcReceivedPlacesTheAbilityLocally()
    {
        MatchAsMaster();
        // A shield sent 0.01 beside cow 10's x attaches to that cow, while the mine lands on the
        // exact x and z sent (checked to 1e-4).
        var cow = Mp.playersTeams[10];
        var p = cow.transform.position;
        PhotonServer.ReceiveRPC("PutShld", p.x + 0.01f, p.z);
        PhotonServer.ReceiveRPC("PutMine", 0.4f, -0.2f);
        PhotonServer.ReceiveRPC("SendGuardModeTeam2", true);
        PhotonServer.ReceiveRPC("SendPause", true);
        Play.Frames(2);
        Assert.True(AWE_trueGlobal.Guard_team2);
        Assert.True(AWE_trueGlobal.Pause);
        // A received pause opens the pause menu as well as setting the flag.
        Assert.True(Proc.Pause_Menu.GetComponent<AWE_gui>().Visible);
        Assert.True(cow.GetComponent<A_PlayerAI>().InShield);
        Assert.Contains(Object.FindObjectsOfType(typeof(A_Shield)).Cast<A_Shield>(), s => s.MeAttachedTo == cow);
        Assert.Contains(Object.FindObjectsOfType(typeof(A_MineProc)).Cast<A_MineProc>(),
            m => Mathf.Abs(m.transform.position.x - 0.4f) < 1e-4f && Mathf.Abs(m.transform.position.z + 0.2f) < 1e-4f);
        Play.NoErrors();
    }

    // The client takes the master's mode, team stats, eyes and targets and answers with its own; its eyes come back when it leaves.
    [Fact]
    public void ClientTakesTheMastersSettingsAndAnswersWithItsOwn()
    {
        // GameModeType 0 matches the C0 of the room added below, so the random match joins it as a
        // client. Eye 2 is the value that must come back after leaving.
        Online(() => { AWE_trueGlobal.GameModeType = 0; AWE_trueGlobal.eyeSelectedTeam1 = 2; });
        // A room in myLobby with C0 0, the same lobby and property that the master's own room
        // carries in the first test.
        PhotonServer.AddRoom("open", new ExitGames.Client.Photon.Hashtable { { "C0", 0 } }, new TypedLobby("myLobby", LobbyType.SqlLobby));
        RandomMatch();
        // MasterGameType 1, 3, 2 becomes GameModeType 1, team1_MultyPoint 3 and team2_MultyPoint
        // 2.
        PhotonServer.ReceiveRPC("MasterGameType", 1, 3, 2);
        // Of the ten values, the first and third reach cow 1 as Speed 0.5 and Power 1.1, and the
        // sixth sets the eye to 5. The last four, 1, 2, 3, 4, land crosswise: team2_TargSmall1 1,
        // team1_TargSmall1 2, team2_TargSmall2 3, team1_TargSmall2 4.
        PhotonServer.ReceiveRPC("SendServerInfo", 0.5f, 0.05f, 1.1f, 3, 1, 5, 1, 2, 3, 4);
        Play.Seconds(4);
        Assert.Equal(1, AWE_trueGlobal.GameModeType);
        Assert.Equal(3, AWE_trueGlobal.team1_MultyPoint);
        Assert.Equal(2, AWE_trueGlobal.team2_MultyPoint);
        Assert.True(A_AbilProc.IsMultiplayer);
        Assert.True(AWE_trueGlobal.BeginMatch);
        var cow = Mp.playersTeams[1].GetComponent<A_PlayerAI>();
        Assert.Equal(0.5f, cow.Speed);
        Assert.Equal(1.1f, cow.Power);
        // On the client the Greenlight ends up on cow 8, not on cow 1.
        Assert.True(cow.Greenlight == null);
        Assert.True(Mp.playersTeams[8].GetComponent<A_PlayerAI>().Greenlight != null);
        Assert.Equal(5, AWE_trueGlobal.eyeSelectedTeam1);
        Assert.Equal((2, 1, 4, 3), (AWE_trueGlobal.team1_TargSmall1, AWE_trueGlobal.team2_TargSmall1, AWE_trueGlobal.team1_TargSmall2, AWE_trueGlobal.team2_TargSmall2));
        // The client answers with six values of its own.
        Assert.Equal(6, Sent("SendClientsInfo").args.Length);
        // Pause and then the menu button leave the match: level 2 loads, the eye set before the
        // match is back and the network is disconnected.
        Play.Click(Proc.Pause_Pause);
        Play.Click(Proc.Pause_Menu);
        Play.Frames(3);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, AWE_trueGlobal.eyeSelectedTeam1);
        Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
        Play.NoErrors();
    }

    [Fact]
    public void MasterSerializesScoreClockAndTheFourteenCows()
    {
        MatchAsMaster();
        AWE_trueGlobal.team1_points = 2;
        AWE_trueGlobal.team2_points = 1;
        Mp.playersTeams[3].GetComponent<A_PlayerAI>().RedCard = 20;
        Play.Seconds(0.2f);
        // The last packet the master's view wrote. Indexes 1 and 2 hold the points and 3 and 4 the
        // clock, then come six values per cow from index 5, position first.
        var data = PhotonView.Get(Mp).lastWritten.data;
        Assert.Equal(2, data[1]);
        Assert.Equal(1, data[2]);
        Assert.Equal(AWE_trueGlobal.min, data[3]);
        Assert.Equal(AWE_trueGlobal.sec, (float)data[4], 1);
        for (int i = 0; i < 14; i++)
            Assert.True(Vector3.Distance(Mp.playersTeams[i].transform.position, (Vector3)data[5 + i * 6]) < 0.05f);
        // Cow 3's sixth value follows its RedCard, set to 20 and read 0.2 s later, so anything
        // from 19 to 20 passes.
        Assert.InRange((float)data[5 + 3 * 6 + 5], 19f, 20f);
        int balls = GameObject.FindGameObjectsWithTag("Ball").Length;
        // After the 14 cows, index 5 + 84 = 89 holds the ball count, then come four values per
        // ball and one more item. With one ball the packet has 89 + 1 + 4 + 1 = 95 items.
        Assert.Equal(balls, data[5 + 14 * 6]);
        Assert.Equal(5 + 14 * 6 + 1 + balls * 4 + 1, data.Count);
        Play.NoErrors();
    }

    // The state packet of the master as the client reads it: fresh ones apply, late ones (>= 0.5 s) are dropped.
    [Fact]
    public void ClientTakesTheMastersFreshStateAndDropsLateOnes()
    {
        Online();
        PhotonServer.AddRoom("open", new ExitGames.Client.Photon.Hashtable { { "C0", 0 } }, new TypedLobby("myLobby", LobbyType.SqlLobby));
        // The added room is joined, so this side is the client and reads the master's packets.
        RandomMatch();
        Play.Seconds(4);
        // Builds a packet in the layout the master writes. The first item is 0.5, each cow sits
        // 0.1 further along z than the one before, every ball gets the same position and the last
        // item is 0.
        object[] Packet(int t1, int t2, int min, float sec, Vector3 cowPos)
        {
            var v = new System.Collections.Generic.List<object> { 0.5f, t1, t2, min, sec };
            for (int i = 0; i < 14; i++) v.AddRange(new object[] { cowPos + new Vector3(0, 0, i * 0.1f), Vector2.zero, Vector3.zero, 0, 0f, 0f });
            var balls = GameObject.FindGameObjectsWithTag("Ball");
            v.Add(balls.Length);
            foreach (var b in balls) v.AddRange(new object[] { new Vector3(0.2f, 0.5f, 0.1f), Vector3.zero, 0f, 0f });
            v.Add(0);
            return v.ToArray();
        }
        PhotonServer.ReceiveSerialize(Packet(1, 3, 1, 20f, new Vector3(1f, 0.0531f, -0.7f)));
        Play.Frames(2);
        Assert.Equal(1, AWE_trueGlobal.team1_points);
        Assert.Equal(3, AWE_trueGlobal.team2_points);
        Assert.Equal(1, AWE_trueGlobal.min);
        // In the first packet cow 3 sits at z -0.7 + 3 * 0.1 = -0.4.
        Assert.True(Vector3.Distance(new Vector3(1f, 0.0531f, -0.4f), Mp.playersTeams[3].transform.position) < 0.05f);
        // Its timestamp is 0.6 s old, so the points and clock keep the first packet's values.
        PhotonServer.ReceiveSerialize(Packet(4, 4, 0, 5f, Vector3.zero), PhotonNetwork.time - 0.6);
        Play.Frames(2);
        Assert.Equal(1, AWE_trueGlobal.team1_points);
        Assert.Equal(1, AWE_trueGlobal.min);
        Play.NoErrors();
    }

    [Fact]
    public void OtherPlayerLeavingEarlyOpensTheLostWindowWhoseButtonLeavesAndDisconnects()
    {
        MatchAsMaster();
        PhotonServer.RemoteLeaves();
        Play.Frames(3);
        Assert.True(Mp.w_Lost.isVisible);
        Assert.False(AWE_trueGlobal.BeginMatch);
        // WinLose 0 and no match: the early leave is not scored as a win.
        Assert.Equal(0, AWE_trueGlobal.WinLose);
        Assert.Null(PhotonServer.CurrentRoom);
        // Button 11 of the lost window takes the player back to level 2 and disconnects.
        Play.Click(Mp.Buttona[11]);
        Play.Frames(3);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
        Play.NoErrors();
    }

    [Fact]
    public void OtherPlayerLeavingNearTheEndCountsAsAWin()
    {
        MatchAsMaster();
        // With 0 min 50 s on the clock, the same leave sets WinLose 1 and the lost window stays
        // shut.
        AWE_trueGlobal.min = 0;
        AWE_trueGlobal.sec = 50;
        PhotonServer.RemoteLeaves();
        Play.Frames(3);
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        Assert.False(Mp.w_Lost.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void PrivateRoomIsNamedAfterThePlayerAndTheNameIsSaved()
    {
        Online();
        // Button 2 opens the private window, whose first text bar starts with the player's Name.
        Play.Click(Mp.Buttona[2]);
        var name = Mp.MultText[0].GetComponent<AWE_guiProcTextBar>();
        Assert.Equal(AWE_trueGlobal.Name, name.text);
        // A room of that name already exists, so button 6 is refused with this message and the
        // client stays in the lobby.
        PhotonServer.AddRoom("Taken1", null, new TypedLobby("Taken1", LobbyType.SqlLobby));
        name.text = "Taken1";
        Play.Click(Mp.Buttona[6]);
        Play.Frames(2);
        Assert.Equal("Taken1\nis taken, choose another name", Mp.Labella[7].guiText.text);
        Assert.Equal(PeerState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
        // Button 7 goes back from the message to the private window.
        Play.Click(Mp.Buttona[7]);
        Assert.True(Mp.w_Privat.isVisible);
        name.text = "Daisy7";
        Play.Click(Mp.Buttona[6]);
        Play.Frames(2);
        // A free name gives the room and its own lobby that same name, and the name is stored
        // under Name.
        Assert.Equal("Daisy7", PhotonServer.CurrentRoom.name);
        Assert.Equal("Daisy7", PhotonServer.CurrentRoom.lobby.Name);
        Assert.True(Mp.w_WaitPrivat.isVisible);
        Assert.Equal("Daisy7", PlayerPrefs.GetString("Name"));
        Play.NoErrors();
    }

    // Too short a name (< 6) creates nothing; a friend's room is joined by name and kept as a recent room.
    [Fact]
    public void FriendsRoomIsJoinedByNameAndRememberedAsRecent()
    {
        Online();
        PhotonServer.AddRoom("Buttercup", new ExitGames.Client.Photon.Hashtable { { "C0", 0 } }, new TypedLobby("Buttercup", LobbyType.SqlLobby));
        Play.Click(Mp.Buttona[2]);
        // A four-letter name is under the six-letter minimum, so button 6 creates nothing and the
        // private window stays.
        Mp.MultText[0].GetComponent<AWE_guiProcTextBar>().text = "Bess";
        Play.Click(Mp.Buttona[6]);
        Play.Frames(2);
        Assert.Null(PhotonServer.CurrentRoom);
        Assert.True(Mp.w_Privat.isVisible);
        // With no recent rooms saved, button 8 stays hidden.
        Assert.False(Mp.Buttona[8].GetComponent<AWE_gui>().Visible);
        Mp.MultText[1].GetComponent<AWE_guiProcTextBar>().text = "Buttercup";
        // Button 4 joins the room typed into the second text bar, and that name becomes
        // RecentName1 both in memory and in PlayerPrefs.
        Play.Click(Mp.Buttona[4]);
        Play.Frames(2);
        Assert.Equal("Buttercup", PhotonServer.CurrentRoom.name);
        Assert.Equal("Buttercup", AWE_trueGlobal.RecentName1);
        Assert.Equal("Buttercup", PlayerPrefs.GetString("RecentName1"));
        Play.NoErrors();
    }

    // A recent room is joined by its button; one that is gone is reported in the wait window.
    [Fact]
    public void RecentRoomsAreRejoinedByTheirButtons()
    {
        // Two recent names: the first room does not exist and the second is added below.
        Online(() => { AWE_trueGlobal.RecentName1 = "Gone123"; AWE_trueGlobal.RecentName2 = "Buttercup"; });
        PhotonServer.AddRoom("Buttercup", new ExitGames.Client.Photon.Hashtable { { "C0", 0 } }, new TypedLobby("Buttercup", LobbyType.SqlLobby));
        Play.Click(Mp.Buttona[2]);
        // Labella[2] shows RecentName2 and button 10 is hidden.
        Assert.Equal("Buttercup", Mp.Labella[2].guiText.text);
        Assert.False(Mp.Buttona[10].GetComponent<AWE_gui>().Visible);
        // Button 8 tries RecentName1; that room is gone, so the wait window reports it and button
        // 7 goes back.
        Play.Click(Mp.Buttona[8]);
        Play.Frames(2);
        Assert.Equal("No such room", Mp.Labella[7].guiText.text);
        Play.Click(Mp.Buttona[7]);
        // Button 9 joins RecentName2, and joining an occupied room also sets the wait to about 3
        // s.
        Play.Click(Mp.Buttona[9]);
        Play.Frames(2);
        Assert.Equal("Buttercup", PhotonServer.CurrentRoom.name);
        Assert.Equal(3, A_AbilProc.BeginWaitTimer, 1);
        Play.NoErrors();
    }

    [Fact]
    public void LeavingForTheMenuCountsAFreeOnlineMatchAndTheLastOneEndsInTheMainMenu()
    {
        // Freemium options are on and two online matches are already counted before the load.
        Online(() => { AWE_trueGlobal.FreemiumOptions = true; AWE_trueGlobal.MultiplayerMatchPlayed = 2; });
        RandomMatch();
        PhotonServer.RemoteJoins("Rival");
        Play.Seconds(4);
        Play.Click(Proc.Pause_Pause);
        Assert.True(AWE_trueGlobal.Pause);
        Assert.Equal(new object[] { true }, Sent("SendPause").args);
        Play.Click(Proc.Pause_Menu);
        Play.Frames(3);
        // Leaving counts the match under that PlayerPrefs key, 2 to 3, and the game loads level 1,
        // whereas the other leaving tests reach level 2.
        Assert.Equal(3, PlayerPrefs.GetInt("N69J6TLR"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
        Play.NoErrors();
    }

    [Fact]
    public void OutsideMultiplayerTheObjectGoesAndNothingConnects()
    {
        // With MapMenuMode 1 instead of 2, the multiplayer object is gone and Photon never leaves
        // PeerCreated.
        Play.Level(3, () => AWE_trueGlobal.MapMenuMode = 1);
        Play.Frames(2);
        Assert.Null(Mp);
        Assert.Equal(PeerState.PeerCreated, PhotonNetwork.connectionStateDetailed);
        Play.NoErrors();
    }
}
