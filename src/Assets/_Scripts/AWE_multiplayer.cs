/*
 * Runs the lobby menu for a two-player Photon match and keeps both peers' game state in step.
 * Start connects to Photon only when MapMenuMode is 2 and otherwise destroys the component. Update
 * polls button Action flags, switches windows through MultiplayerWin and issues create or join
 * requests, while the Photon callbacks keep PlayersCount and the error label current. When
 * BeginWaitTimer equals 7 and the match can start, setup RPCs go out (MasterGameType, then
 * SendServerInfo, which is answered by SendClientsInfo). After that, each frame forwards the
 * pending ability code as a Put* RPC, and OnPhotonSerializeView streams the timer, score, clock,
 * players, balls and tornadoes in a fixed order that the reader must mirror.
 */
using UnityEngine;
using System.Collections;

public class AWE_multiplayer : MonoBehaviour {
	
	/// <summary>
	/// Last scores read from the stream, compared on each read so the score sounds play once per
	/// change rather than every packet. Start resets both to 0.
	/// </summary>
	int WasPoints_1;
	int WasPoints_2;

	public GameObject MinePref;
	public GameObject ShldPref;
	public GameObject SpedPref;
	public GameObject SpeedPrefFX;
	public GameObject GluePref;
	public GameObject BallPref;
	public GameObject BlokPref;
	public GameObject MeteorPref;
	public GameObject MeteorSmokePref;
	public GameObject PortalPref;
	public GameObject FirewallPref;
	public GameObject RainPref;
	public GameObject FansPrefab;
	public GameObject SpartaPref;
	public GameObject CagePref;
	public GameObject CanonPref;
	public GameObject CowPref;
	public GameObject UfoPref;
	public GameObject PlanePref;
	public GameObject RocketPref;
	public GameObject TornadoPref;
	public GameObject TurretPref;
	
	public GUIText targetsub1;
	public GUIText targetsub2;
	public GUITexture Pause_Menu;
	public GUITexture Pause_Pause;
	public GUITexture Pause_Sound;

	/// <summary>
	/// PutRedCard picks a clip with Random.Range(0,3), so indices 0 to 2 must all be filled.
	/// </summary>
	public AudioClip[] RedCard = new AudioClip[3];

	/// <summary>
	/// Static, so any script can read it. Set from PhotonNetwork.playerList.Length on join, connect
	/// and disconnect, and zeroed on leaving or losing the connection. The master starts and keeps
	/// a match only while it is exactly 2.
	/// </summary>
	public static int PlayersCount = 0;
	
	/// <summary>
	/// OnPhotonSerializeView walks indices 0 to 13 on both sides, so every slot must be assigned
	/// and in the same order on both peers, because received states are applied by index.
	/// </summary>
	public GameObject[] playersTeams=new GameObject[14];

	public Material EyesHappy;
	public Material CastomEyes1;
	public Material CastomEyes2;

	/// <summary>
	/// Holds the local eye choice captured in Start, because SendServerInfo overwrites
	/// eyeSelectedTeam1 with the opponent's eyes. OnDestroy writes it back unless it is -1.
	/// </summary>
	private int WasClientEyes=-1;
	/// <summary>
	/// Assigned only in the match-start block of Update. The per-frame RPC sends and
	/// SendServerInfo's reply call through it afterwards.
	/// </summary>
	private PhotonView photonView;
	
	public GameObject AllMultiplayerGroup;

	public AWE_window w_Main;
	public AWE_window w_Privat;
	public AWE_window w_Random;
	public AWE_window w_WaitPrivat;
	public AWE_window w_Lost;
	public AWE_guiProc_image MultBG;
	
	public AWE_guiProcText[] Labella;
	public AWE_guiProc_button[] Buttona;
	public GameObject[] MultText=new GameObject[2];
	/// <summary>
	/// Current menu window: -1 hidden (in match), 0 main, 1 random search, 2 lost, 3 private setup,
	/// 4 waiting for a private room.
	/// </summary>
	private int MulWinMode=-1;
	
	/// <summary>
	/// Seconds left in the random-match search. Armed to 180 by MultiplayerWin mode 1 and counted
	/// down in Update.
	/// </summary>
	private static float WaitRandomGame;
	/// <summary>
	/// True only after a private join by typed name (Buttona[4]). When the match then starts, that
	/// name is written into the recent-room list and the flag is cleared.
	/// </summary>
	private bool SaveRecentRequest;
	/// <summary>
	/// Tells OnPhotonJoinRoomFailed whether the failed join came from a recent-room button or from
	/// a typed name, so it picks the matching message.
	/// </summary>
	private bool ConnectRecent;
	
	/// <summary>
	/// Last guard flag sent. The guard RPC goes out only when the local team's flag differs from
	/// it.
	/// </summary>
	private static bool WasGuardMy=false;
	
	
	void OnJoinedRoom()
	{
		AWE.log_out("Joined to Room");
		// Counts the local player too, so a freshly created room gives 1 and the master waits
		// until a second player raises it to 2.
		PlayersCount = PhotonNetwork.playerList.Length;
		
		if(MulWinMode==3)
		{
			AWE.log_out("joinedPrivate");
		}
	}
	
	/// <summary>
	/// Photon calls this when no open room matches the random-join filter. The peer then hosts a
	/// room itself: open, visible, two players max, and named with a random 1000 to 9999 suffix.
	/// The game mode is stored as room property C0 and listed for the lobby so that the SQL filter
	/// "C0 = type" used by other searchers can match it.
	/// </summary>
	void OnPhotonRandomJoinFailed()
	{
		AWE.log_out("fail rand");
		RoomOptions roomOptions = new RoomOptions(){ isOpen=true,isVisible=true,maxPlayers=(byte)2};
		roomOptions.customRoomProperties=new ExitGames.Client.Photon.Hashtable{{"C0",AWE_trueGlobal.GameModeType}};
		roomOptions.customRoomPropertiesForLobby=new string[]{"C0"};
		TypedLobby lobby=new TypedLobby("myLobby",LobbyType.SqlLobby);
		PhotonNetwork.CreateRoom("flRnkz2_"+Random.Range(1000,9999).ToString(),roomOptions,lobby);
		
		// A room created this way is never saved to the recent list.
		SaveRecentRequest=false;
	}

	
	/// <summary>
	/// Builds the failure text in Labella[7]. A recent-room join shows Buttona[7]'s caption. A
	/// typed-name join shows Buttona[10]'s caption followed by the name that was tried.
	/// </summary>
	void OnPhotonJoinRoomFailed(){
		AWE.log_out("fail");
		
		if(ConnectRecent)Labella[7].guiText.text=Buttona[7].TextLANG[AWE.LANG];
		else Labella[7].guiText.text=Buttona[10].TextLANG[AWE.LANG]+'\n'+MultText[1].GetComponent<AWE_guiProcTextBar>().text;
	}
	
	void OnPhotonCreateRoomFailed()
	{
		AWE.log_out("fail");
		// Shows the attempted room name on one line and Buttona[6]'s caption below it.
		Labella[7].guiText.text=MultText[0].GetComponent<AWE_guiProcTextBar>().text+'\n'+Buttona[6].TextLANG[AWE.LANG];
	}
	
	void OnPhotonPlayerConnected(PhotonPlayer player) {
		// A third arrival gets its buffered RPCs and networked objects removed, so the match stays
		// one against one. PlayersCount still counts it.
		if(PhotonNetwork.playerList.Length>2)
		{
			PhotonNetwork.RemoveRPCs(player);
			PhotonNetwork.DestroyPlayerObjects(player);
		}
		else AWE.log_out("Clients="+PhotonNetwork.playerList.Length);
		
		PlayersCount = PhotonNetwork.playerList.Length;
	}
	void OnPhotonPlayerDisconnected(PhotonPlayer player) {
		PlayersCount = PhotonNetwork.playerList.Length;
		AWE.log_out("Clients="+PlayersCount);
		
		// Clears the leaver's buffered RPCs and objects so they are not replayed or left in the
		// scene.
		PhotonNetwork.RemoveRPCs(player);
		PhotonNetwork.DestroyPlayerObjects(player);
	}
	
	void OnLeftRoom()
	{
		PlayersCount = 0;
	}
	
	void OnDisconnectedFromPhoton()
	{
		PlayersCount=0;
	}
	
	/// <summary>
	/// Shows the menu background and exactly one window chosen by WinMode, or hides everything when
	/// Visiblity is false. WaitRandomGame is zeroed first, so only mode 1 re-arms the 180-second
	/// search. Hiding sets MulWinMode to -1, which the in-match checks in Update treat as no window
	/// open.
	/// </summary>
	void MultiplayerWin(bool Visiblity,int WinMode){
		
		WaitRandomGame=0;
		
		MulWinMode=WinMode;
		MultBG.SetVisible(Visiblity);
		if(Visiblity)
		{
			w_Main.SetVisible(false);
			w_Privat.SetVisible(false);
			w_Random.SetVisible(false);
			w_Lost.SetVisible(false);
			w_WaitPrivat.SetVisible(false);
			
			if(WinMode==0)
			{
				SaveRecentRequest=false;
				w_Main.SetVisible(true);	
			}
			else if(WinMode==1)
			{
				
				// A new search must not store a room name in the recent list.
				SaveRecentRequest=false;
				WaitRandomGame=180;
				w_Random.SetVisible(true);	
			}
			else if(WinMode==2)
			{
				w_Lost.SetVisible(true);	
			}
			else if(WinMode==3)
			{
				w_Privat.SetVisible(true);
				// All three recent slots and their join buttons start hidden and are shown only
				// for stored names.
				Labella[1].SetVisible(false);
				Labella[2].SetVisible(false);
				Labella[3].SetVisible(false);
				
				Labella[4].SetVisible(false);
				Labella[5].SetVisible(false);
				Labella[6].SetVisible(false);
				
				Buttona[8].SetVisible(false);
				Buttona[9].SetVisible(false);
				Buttona[10].SetVisible(false);
			    
				// A name shorter than 6 characters counts as an empty slot. The same minimum is
				// required for typed names in Update.
				if(AWE_trueGlobal.RecentName1.Length>=6)
				{
					Labella[1].SetVisible(true);
					Labella[1].TextLANG[AWE.LANG]=AWE_trueGlobal.RecentName1;
					Labella[1].Refreh_Text_Lang();
					
					Labella[4].SetVisible(true);
					Buttona[8].SetVisible(true);
				}
				if(AWE_trueGlobal.RecentName2.Length>=6)
				{
					Labella[2].SetVisible(true);
					Labella[2].TextLANG[AWE.LANG]=AWE_trueGlobal.RecentName2;
					Labella[2].Refreh_Text_Lang();
					
					Labella[5].SetVisible(true);
					Buttona[9].SetVisible(true);
				}
				if(AWE_trueGlobal.RecentName3.Length>=6)
				{
					Labella[3].SetVisible(true);
					Labella[3].TextLANG[AWE.LANG]=AWE_trueGlobal.RecentName3;
					Labella[3].Refreh_Text_Lang();
					
					Labella[6].SetVisible(true);
					Buttona[10].SetVisible(true);
				}
				
				// Prefills the create field with the saved player name and the join field with
				// Buttona[4]'s caption.
				MultText[0].GetComponent<AWE_guiProcTextBar>().text=AWE_trueGlobal.Name;
				MultText[1].GetComponent<AWE_guiProcTextBar>().text=Buttona[4].TextLANG[AWE.LANG];
			}
			else if(WinMode==4)
			{
				w_WaitPrivat.SetVisible(true);
			}
		}
		else {
			MulWinMode=-1;
			w_Main.SetVisible(false);
			w_Privat.SetVisible(false);
			w_Random.SetVisible(false);
			w_Lost.SetVisible(false);
			w_WaitPrivat.SetVisible(false);
			
		}
	}
	
	void OnDestroy()
	{
		// Cleanup runs only in multiplayer map mode. A component destroyed by Start in other modes
		// skips it.
		if(AWE_trueGlobal.MapMenuMode==2)
		{
			if(WasClientEyes!=-1)AWE_trueGlobal.eyeSelectedTeam1=WasClientEyes;
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();
				AWE.log_out("Leave Room");
			}
			// Disconnect runs even when no room was joined, so the connection opened in Start is
			// always closed.
			PhotonNetwork.Disconnect();
			AWE.log_out("Photon Dissconnect!");
		}
	}
	
	void Start () {
		
		WasPoints_1 = 0;
		WasPoints_2 = 0;
		
		// Captured before any RPC can overwrite eyeSelectedTeam1. See WasClientEyes.
		WasClientEyes=AWE_trueGlobal.eyeSelectedTeam1;
		
		if(AWE_trueGlobal.MapMenuMode!=2)
		{
			MultiplayerWin(false,0);
			if(!AWE.Multiplayer)Application.runInBackground=false;
			// Outside multiplayer map mode the whole component removes itself, so Update and the
			// RPC handlers never run.
			DestroyObject(gameObject);
		}
		else {
			
			Debug.Log("AAAA");
			
			// The version string given here separates clients into matchmaking groups. Peers that
			// pass different strings do not meet.
			PhotonNetwork.ConnectUsingSettings("1.0");
			
			MultiplayerWin(true,0);
		}
	}
	
	void Update () {
		
		// Exit button: leave and disconnect if inside a room, stop an active Everyplay recording,
		// then switch render mode 2. Buttona[11] below does the same.
		if(Buttona[0].Action)
		{
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();
				PhotonNetwork.Disconnect();
			}
			if(Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)Everyplay.StopRecording();
			AWE.SetRenderMode(2);
		}
		
		// Random match. Without the JoinedLobby state the request is skipped and only the search
		// window opens.
		if(Buttona[1].Action)
		{
			MultiplayerWin(true,1);
			ConnectRecent=false;
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)
			{
				TypedLobby lobby=new TypedLobby("myLobby",LobbyType.SqlLobby);
				
				string sqlLobbyFilter = "C0 = "+AWE_trueGlobal.GameModeType;
				print("C0 = "+AWE_trueGlobal.GameModeType);
				// The 0 expected max players accepts any room size, and the SQL filter restricts
				// the search to rooms with the same game mode. On failure OnPhotonRandomJoinFailed
				// creates a room.
				PhotonNetwork.JoinRandomRoom(null,0,MatchmakingMode.FillRoom,lobby,sqlLobbyFilter);
			}
		}
		
		if(Buttona[2].Action)
		{
			MultiplayerWin(true,3);
		}
		
		// Formats the remaining time as minutes:seconds, padding seconds below 10. For example,
		// 125.4 rounds to 125 and shows 2:05, while 130 shows 2:10.
		if(MulWinMode==1 || WaitRandomGame>0)
		{
			WaitRandomGame-=Time.deltaTime;
			
			int s=Mathf.RoundToInt(WaitRandomGame);
			if(s%60>=10)Labella[0].guiText.text=Labella[0].TextLANG[AWE.LANG]+'\n'+(s/60).ToString()+":"+((s%60)).ToString()+Buttona[3].TextLANG[AWE.LANG];
			else Labella[0].guiText.text=Labella[0].TextLANG[AWE.LANG]+'\n'+(s/60).ToString()+":0"+((s%60)).ToString()+Buttona[3].TextLANG[AWE.LANG];
			
			// Timeout returns to the main window and leaves any room joined or being joined during
			// the search.
			if(WaitRandomGame<=0)
			{
				WaitRandomGame=0;
				MultiplayerWin(true,0);
				
				if(PhotonNetwork.connectionStateDetailed == PeerState.Joined || PhotonNetwork.connectionStateDetailed == PeerState.Joining)
				{
					PhotonNetwork.LeaveRoom();
					AWE.log_out("Leave Room");
				}
			}
		}
		
		// Cancel buttons go back to the main window. Buttona[5] also saves the typed name when it
		// has at least 6 characters.
		if(Buttona[3].Action || Buttona[5].Action)
		{
			WaitRandomGame=0;
			MultiplayerWin(true,0);
			
			if(Buttona[5].Action)
			{
				string RecName=MultText[0].GetComponent<AWE_guiProcTextBar>().text;
				if(RecName.Length>=6)
				{
					AWE_trueGlobal.Name=RecName;
					AWE.SAVE_string("Name",AWE_trueGlobal.Name);
				}
			}
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined || PhotonNetwork.connectionStateDetailed == PeerState.Joining)
			{
				PhotonNetwork.LeaveRoom();
				AWE.log_out("Leave Room");
			}
			
		}
		
		// Returns from the waiting window to private setup and drops any pending room.
		if(Buttona[7].Action)
		{
			WaitRandomGame=0;
			MultiplayerWin(true,3);
			
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined || PhotonNetwork.connectionStateDetailed == PeerState.Joining)
			{
				PhotonNetwork.LeaveRoom();
				AWE.log_out("Leave Room");
			}
		}
		
		// Creates a private room. Both the lobby and the room are named after the typed text, so
		// the joiner must type the same text, which Buttona[4] uses as its lobby name.
		if(Buttona[6].Action && MultText[0].GetComponent<AWE_guiProcTextBar>().text.Length>=6)
		{
			Labella[7].Refreh_Text_Lang();
			MultiplayerWin(true,4);
			AWE_trueGlobal.Name=MultText[0].GetComponent<AWE_guiProcTextBar>().text;
			// The name is stored before the JoinedLobby check, so it persists even if no room
			// request is sent.
			A_menu_map.SAVE();
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)
			{
				RoomOptions roomOptions = new RoomOptions(){ isOpen=true,isVisible=true,maxPlayers=(byte)2};
				roomOptions.customRoomProperties=new ExitGames.Client.Photon.Hashtable{{"C0",AWE_trueGlobal.GameModeType}};
				roomOptions.customRoomPropertiesForLobby=new string[]{"C0"};
				TypedLobby lobby=new TypedLobby(MultText[0].GetComponent<AWE_guiProcTextBar>().text,LobbyType.SqlLobby);
				PhotonNetwork.CreateRoom(MultText[0].GetComponent<AWE_guiProcTextBar>().text,roomOptions,lobby);
				
				SaveRecentRequest=false;
			}
		}
		
		// Private join by name. It searches the lobby named by the typed text with a two-player
		// limit and the game-mode filter, and marks the name for saving once the match starts.
		if(Buttona[4].Action)
		{
			Labella[7].Refreh_Text_Lang();
			MultiplayerWin(true,4);
			ConnectRecent=false;
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)
			{
				TypedLobby lobby=new TypedLobby(MultText[1].GetComponent<AWE_guiProcTextBar>().text,LobbyType.SqlLobby);
				
				string sqlLobbyFilter = "C0 = "+AWE_trueGlobal.GameModeType;
				PhotonNetwork.JoinRandomRoom(null,2,MatchmakingMode.FillRoom,lobby,sqlLobbyFilter);
				
				SaveRecentRequest=true;
			}
		}
		
		// Recent-room buttons join the stored room name directly rather than searching a lobby.
		if(Buttona[8].Action)
		{
			MultiplayerWin(true,4);
			
			ConnectRecent=true;
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)
			{
				PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName1);
			
			}
		}
		if(Buttona[9].Action)
		{
			MultiplayerWin(true,4);
			
			ConnectRecent=true;
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName2);
		}
		if(Buttona[10].Action)
		{
			MultiplayerWin(true,4);
			
			ConnectRecent=true;
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby)PhotonNetwork.JoinRoom(AWE_trueGlobal.RecentName3);
		}
		
		if(Buttona[11].Action)
		{
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();
				PhotonNetwork.Disconnect();
			}
			
			if(Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)Everyplay.StopRecording();
			AWE.SetRenderMode(2);
		}
		
		// Match start. BeginWaitTimer must equal exactly 7 and the lost window must not be
		// showing. A joined non-master starts at once, while a master waits until PlayersCount
		// reaches 2.
		if(A_AbilProc.BeginWaitTimer==7 && MulWinMode!=2)
		{
			if((!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined) ||
				(PlayersCount==2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined))
			{
				MultiplayerWin(false,0);
				
				if(SaveRecentRequest)
				{
					SaveRecentRequest=false;
					
					string NRoom=MultText[1].GetComponent<AWE_guiProcTextBar>().text;
					// Adds the room name only if it is not already listed. It goes into the first
					// empty slot (shorter than 6 characters). When all three are full the oldest
					// shifts out, so A, B, C plus D becomes B, C, D.
					if(NRoom!=AWE_trueGlobal.RecentName1 && NRoom!=AWE_trueGlobal.RecentName2 && NRoom!=AWE_trueGlobal.RecentName3)
					{
						if(AWE_trueGlobal.RecentName1.Length<6)AWE_trueGlobal.RecentName1=NRoom;
						else if(AWE_trueGlobal.RecentName2.Length<6)AWE_trueGlobal.RecentName2=NRoom;
						else if(AWE_trueGlobal.RecentName3.Length<6)AWE_trueGlobal.RecentName3=NRoom;
						else {
							AWE_trueGlobal.RecentName1=AWE_trueGlobal.RecentName2;
							AWE_trueGlobal.RecentName2=AWE_trueGlobal.RecentName3;
							AWE_trueGlobal.RecentName3=NRoom;
						}
						A_menu_map.SAVE();
					}
					
				}
				
				// Moving the timer off 7 keeps this block from running again on the next frame.
				A_AbilProc.BeginWaitTimer=3;
			
				photonView = PhotonView.Get(this);
			
				// Only the master runs this branch. It sends its game type and targets, marks
				// itself as non-multiplayer in A_AbilProc, and sends its stats and team visuals.
				if(PlayersCount==2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
				{
					AWE_trueGlobal.PhotonMaster=PhotonNetwork.isMasterClient;
					
					
					if(PhotonNetwork.isMasterClient)photonView.RPC("MasterGameType",PhotonTargets.Others,AWE_trueGlobal.GameModeType,AWE_trueGlobal.team1_TargPoints,AWE_trueGlobal.team2_TargPoints);
	
					A_AbilProc.IsMultiplayer=false;
					
					// Stats come from grades: speed 0.25+g4*0.02, accuracy 0.1-g5*0.008, power
					// 0.9+g5*0.02. With g4=5 and g5=5 this gives 0.35, 0.06 and 1.0. The receiver
					// applies them to its team1 and replies with SendClientsInfo.
					photonView.RPC("SendServerInfo",PhotonTargets.Others,
						0.25f+AWE_trueGlobal.GradesCur[4]*0.02f,0.1f-AWE_trueGlobal.GradesCur[5]*0.008f,0.9f+AWE_trueGlobal.GradesCur[5]*0.02f,
						AWE_trueGlobal.CountrySelectedTeam1,AWE_trueGlobal.hatSelectedTeam1,AWE_trueGlobal.eyeSelectedTeam1,
						AWE_trueGlobal.team1_TargSmall1,AWE_trueGlobal.team2_TargSmall1,AWE_trueGlobal.team1_TargSmall2,
						AWE_trueGlobal.team2_TargSmall2);
					
					// The master strips Greenlight from team2, the team the other peer drives.
					// SendServerInfo strips it from team1 on the client.
					foreach(GameObject t in GameObject.FindGameObjectsWithTag("team2"))
					{DestroyImmediate(t.GetComponent<A_PlayerAI>().Greenlight);
					}
				}
				else A_AbilProc.IsMultiplayer=true;
				
				// Both peers start unpaused. The RPC clears the other side's pause as well.
				Pause_Pause.GetComponent<AWE_guiProc_button>().SetCheced(false);
				AWE_trueGlobal.Pause=false;
							
				photonView.RPC("SendPause",PhotonTargets.Others,false);
			}
		}
		
		if(AWE_trueGlobal.WinLose==0 &&  AWE_trueGlobal.BeginMatch )
		{
			// The match ends as a disconnect when the connection drops, the room is left, or the
			// master is no longer paired.
			if(!PhotonNetwork.connected || PhotonNetwork.connectionStateDetailed != PeerState.Joined || (PhotonNetwork.isMasterClient && PlayersCount!=2))
			{
				{
					A_AbilProc.InstrumentSlot=-1;
					A_AbilProc.InstrumentType=-1;
					// Only acts while no menu window is open. Below 105 seconds on the clock
					// (min*60+sec) it is recorded as WinLose=1 with the clock zeroed. For example,
					// 1:30 is 90 seconds and takes that branch. Otherwise the lost window opens,
					// the match stops and BeginWaitTimer goes back to 7.
					if(MulWinMode==-1)
					{
						PhotonNetwork.LeaveRoom();
						if(AWE_trueGlobal.min*60+AWE_trueGlobal.sec<105)
						{
							AWE_trueGlobal.WinLose=1;	
							AWE_trueGlobal.min=0;
							AWE_trueGlobal.sec=0;
						}
						else {
							MultiplayerWin(true,2);
							AWE_trueGlobal.BeginMatch=false;
							A_AbilProc.BeginWaitTimer=7.0f;
						}
					}
				}
			}
		}
		
		if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
		{
			// Per-frame sync runs only for a paired master or for any joined client.
			if((PlayersCount==2 && PhotonNetwork.isMasterClient) || (!PhotonNetwork.isMasterClient))
			{
				// Each peer reports only its own team's guard flag (client team2, master team1),
				// and only when it changes.
				if(!PhotonNetwork.isMasterClient)
				{
					if(WasGuardMy!=AWE_trueGlobal.Guard_team2)
					{
						WasGuardMy=AWE_trueGlobal.Guard_team2;
						photonView.RPC("SendGuardModeTeam2",PhotonTargets.Others,AWE_trueGlobal.Guard_team2);	
					}
				}
				else if(PhotonNetwork.isMasterClient)
				{
					if(WasGuardMy!=AWE_trueGlobal.Guard_team1)
					{
						WasGuardMy=AWE_trueGlobal.Guard_team1;
						photonView.RPC("SendGuardModeTeam1",PhotonTargets.Others,AWE_trueGlobal.Guard_team1);	
					}
				}
				// Forwards the pending ability code with MultiplayerCoord's x and z. The
				// receiver's Put* methods take them as (x, y) and use y as the world z. Code 100
				// sends the pause state, 6 sends no coordinates, and unlisted codes send nothing.
				// This method only reads the value.
				switch(A_AbilProc.SendMultiplayerInstrument)
				{
				case 100:
					if(photonView==null)print("!!!!!");
					photonView.RPC("SendPause",PhotonTargets.Others,AWE_trueGlobal.Pause);
					break;
				case 0:
					photonView.RPC("PutMine",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 1:
					photonView.RPC("PutShld",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 2:
					photonView.RPC("PutSpeed",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 3:
					photonView.RPC("PutGlue",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 4:
					photonView.RPC("PutBall",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 5:
					photonView.RPC("PutBlock",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 6:
					photonView.RPC("PutSlow",PhotonTargets.Others);
					break;
				case 7:
					photonView.RPC("PutMeteor",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 8:
					photonView.RPC("PutFireball",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 9:
					photonView.RPC("PutPortal",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 10:
					photonView.RPC("PutFirewall",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 11:
					photonView.RPC("PutRain",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 12:
					photonView.RPC("PutRedCard",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 13:
					photonView.RPC("PutFans",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 14:
					photonView.RPC("PutSparta",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 15:
					photonView.RPC("PutCage",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 16:
					photonView.RPC("PutCanon",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 17:
					photonView.RPC("Movegates",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 18:
					photonView.RPC("PutCow",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 19:
					photonView.RPC("PutUFO",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 20:
					photonView.RPC("PutPlane",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 21:
					photonView.RPC("PutRocket",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 22:
					photonView.RPC("PutTornado",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				case 23:
					photonView.RPC("PutTurret",PhotonTargets.Others,A_AbilProc.MultiplayerCoord.x,A_AbilProc.MultiplayerCoord.z);
					break;
				}	
			}
		}
	}
	
	/// <summary>
	/// The writer and reader must match exactly in order and type. The sequence is: Timer, two
	/// scores, min, sec; then 14 times position, targRun, ExplosionDir, fly, BlockedTime, RedCard;
	/// then the ball count with 4 values per ball; then the tornado count with 5 values per
	/// tornado. The reader's casts fix the types, such as targRun as Vector2, fly as int and sec as
	/// float.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if(stream.isWriting)
		{
			stream.SendNext(A_PlayerAI.Timer);
			stream.SendNext(AWE_trueGlobal.team1_points);
			stream.SendNext(AWE_trueGlobal.team2_points);
			
			stream.SendNext(AWE_trueGlobal.min);
			stream.SendNext(AWE_trueGlobal.sec);
			
			for(int i=0;i<14;i++)
			{
				A_PlayerAI PlayerAI_now=playersTeams[i].GetComponent<A_PlayerAI>();
				
				Vector3 pos=playersTeams[i].transform.position;
				stream.SendNext(pos);
				stream.SendNext(PlayerAI_now.targRun);
				stream.SendNext(PlayerAI_now.ExplosionDir);
				stream.SendNext(PlayerAI_now.fly);
				stream.SendNext(PlayerAI_now.BlockedTime);
				stream.SendNext(PlayerAI_now.RedCard);
				// The writer updates its own red-card marker (child 5) too, so both views show the
				// same state.
				PlayerAI_now.transform.GetChild(5).gameObject.SetActive(PlayerAI_now.RedCard>0);
			}
			
			GameObject[] BallCopy=GameObject.FindGameObjectsWithTag("Ball");
			int BallCount=BallCopy.Length;
			stream.SendNext(BallCount);
			foreach(GameObject ball in BallCopy)
			{
				A_Ball BallScript=ball.GetComponent<A_Ball>();
				Vector3 pos=ball.transform.position;
				stream.SendNext(pos);
				stream.SendNext(BallScript.Dir);
				stream.SendNext(BallScript.HitMeTimer);
				stream.SendNext(BallScript.Burning);
			}
			
			GameObject[] TornadoCopy=GameObject.FindGameObjectsWithTag("Tornado");
			int TornadoCount=TornadoCopy.Length;
			stream.SendNext(TornadoCount);
			if(TornadoCount>0)
			{
				foreach(GameObject tornado in TornadoCopy)
				{
					A_Tornado TornadoScript=tornado.GetComponent<A_Tornado>();
					stream.SendNext(tornado.transform.position);
					stream.SendNext(TornadoScript.Rotationne);
					stream.SendNext(TornadoScript.RotationneSlow);
					stream.SendNext(TornadoScript.TimeToGoAway);
					stream.SendNext(TornadoScript.Left);
				}
			}
		}
		else if(PhotonNetwork.time - info.timestamp < 0.5f)
		{
			A_PlayerAI.Timer=(float)stream.ReceiveNext();
			AWE_trueGlobal.team1_points=(int)stream.ReceiveNext();
			AWE_trueGlobal.team2_points=(int)stream.ReceiveNext();
			if(WasPoints_1 != AWE_trueGlobal.team1_points || WasPoints_2 != AWE_trueGlobal.team2_points)
			{
				WasPoints_1 = AWE_trueGlobal.team1_points;
				WasPoints_2 = AWE_trueGlobal.team2_points;
				
				AudioSource.PlayClipAtPoint(BallPref.GetComponent<A_Ball>().NewBallInGame,Camera.mainCamera.transform.position);
				
				// A nonzero BlockWhee suppresses the goal sound, and each goal sound adds 5 to it.
				if(A_AbilProc.BlockWhee==0)
				{
					AudioSource.PlayClipAtPoint(BallPref.GetComponent<A_Ball>().GOAL_Sound,Camera.mainCamera.transform.position,0.4f);
					A_AbilProc.BlockWhee+=5;
				}
			}
			AWE_trueGlobal.min=(int)stream.ReceiveNext();
			AWE_trueGlobal.sec=(float)stream.ReceiveNext();
			
			for(int i=0;i<14;i++)
			{
				A_PlayerAI PlayerAI_now=playersTeams[i].GetComponent<A_PlayerAI>();
				
				Vector3 pos=(Vector3)stream.ReceiveNext();
				// Small corrections are blended rather than snapped. Within 0.18 on both x and z
				// the result is (received + 3*current)/4. For example, current x 1.0 and received
				// 1.1 give 1.025. Larger gaps jump straight to the received position.
				if(Mathf.Abs(pos.x-playersTeams[i].transform.position.x)<0.18f)
				{
					if(Mathf.Abs(pos.z-playersTeams[i].transform.position.z)<0.18f)
					{
						pos+=playersTeams[i].transform.position*3;
						pos*=0.25f;
					}
				}
				playersTeams[i].transform.position=pos;
				PlayerAI_now.targRun=(Vector2)stream.ReceiveNext();
				PlayerAI_now.ExplosionDir=(Vector3)stream.ReceiveNext();
				PlayerAI_now.fly=(int)stream.ReceiveNext();
				PlayerAI_now.BlockedTime=(float)stream.ReceiveNext();
				// The marker follows the received value, but RedCard itself is overwritten only
				// when the received value is nonzero.
				float TempRed=(float)stream.ReceiveNext();
				PlayerAI_now.transform.GetChild(5).gameObject.SetActive(TempRed>0);
				if(TempRed!=0)PlayerAI_now.RedCard=TempRed;
			}
			
			GameObject[] BallCopy=GameObject.FindGameObjectsWithTag("Ball");
			int BallCount=BallCopy.Length;
			int BallInfoCount=(int)stream.ReceiveNext();
			// Makes the local ball count equal the sent count before reading per-ball data. Extras
			// are destroyed one per pass (the first found, plus its fire), and missing balls are
			// spawned at (0, 2.5, 0).
			if(BallInfoCount<BallCount)
			{
				for(int i=0;i<BallCount-BallInfoCount;i++)
				{
					BallCopy=GameObject.FindGameObjectsWithTag("Ball");
					foreach(GameObject ball in BallCopy)
					{
						if(ball.GetComponent<A_Ball>().MyFire!=null)DestroyImmediate(ball.GetComponent<A_Ball>().MyFire.gameObject);
						DestroyImmediate(ball);
						break;
					}
				}
			}
			else if(BallInfoCount>BallCount)
			{
				for(int i=0;i<BallInfoCount-BallCount;i++)
				Instantiate(BallPref,new Vector3(0,2.5f,0),Quaternion.Euler(-90,0,0));
			}
			// Received values are assigned in the order FindGameObjectsWithTag returns the local
			// balls. The position goes to recivePosMultiplayer, not to the transform.
			BallCopy=GameObject.FindGameObjectsWithTag("Ball");
			foreach(GameObject ball in BallCopy)
			{
				A_Ball BallScript=ball.GetComponent<A_Ball>();
				Vector3 pos=(Vector3)stream.ReceiveNext();
				BallScript.recivePosMultiplayer=pos;
				BallScript.Dir=(Vector3)stream.ReceiveNext();
				float WasHitMeTimer=BallScript.HitMeTimer;
				BallScript.HitMeTimer=(float)stream.ReceiveNext();
				// The punch sound plays only when HitMeTimer jumps from below 0.65 to above 0.75,
				// which marks a new hit rather than a continuing one.
				if(WasHitMeTimer<0.65f && BallScript.HitMeTimer>0.75f)AWE_coreCalc.Punch_Sound(ball.transform.position);
				float BallNowBurro=(float)stream.ReceiveNext();
				// Burning is kept as received when it is nonzero or the ball is above 0.65. A
				// received zero on a low ball leaves the local value.
				if(BallNowBurro!=0 || pos.y>0.65f)BallScript.Burning=BallNowBurro;
			}
			
			// Tornadoes are not created or destroyed here. Only as many local tornadoes as the
			// sent count are updated, each blended halfway when within 0.14 on x and z.
			int TornadoCount=(int)stream.ReceiveNext();
			
			GameObject[] TornadoCopy=GameObject.FindGameObjectsWithTag("Tornado");
			foreach(GameObject tornado in TornadoCopy)
			{
				if(TornadoCount>0)
				{
					TornadoCount--;
					A_Tornado Tornado_Script=tornado.GetComponent<A_Tornado>();
					Vector3 pos=(Vector3)stream.ReceiveNext();
					if(Mathf.Abs(pos.x-tornado.transform.position.x)<0.14f)
					{
						if(Mathf.Abs(pos.z-tornado.transform.position.z)<0.14f)
						{
							pos+=tornado.transform.position;
							pos*=0.5f;
						}
					}
					tornado.transform.position=pos;
					Tornado_Script.Rotationne=(float)stream.ReceiveNext();
					Tornado_Script.RotationneSlow=(float)stream.ReceiveNext();
					Tornado_Script.TimeToGoAway=(float)stream.ReceiveNext();
					Tornado_Script.Left=(bool)stream.ReceiveNext();
				}
				
			}
			
		}
		else{
			stream.data.Clear();
		}
		
	}
	
	/// <summary>
	/// Applies the other peer's pause state to the flag, the pause button's check state and
	/// texture, and the visibility of the menu and sound buttons.
	/// </summary>
	[RPC] void SendPause(bool Paus){
		Pause_Pause.GetComponent<AWE_guiProc_button>().SetCheced(Paus);
		AWE_trueGlobal.Pause=Paus;
		Pause_Menu.GetComponent<AWE_guiProc_button>().SetVisible(AWE_trueGlobal.Pause);
		Pause_Sound.GetComponent<AWE_guiProc_button>().SetVisible(AWE_trueGlobal.Pause);
		if(AWE_trueGlobal.Pause)Pause_Pause.texture=Pause_Pause.GetComponent<AWE_guiProc_button>().CheckStateON;
		else Pause_Pause.texture=Pause_Pause.GetComponent<AWE_guiProc_button>().CheckStateOFF;
	}
	
	[RPC] void PutMine(float x,float y){
		Instantiate(MinePref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	/// <summary>
	/// Places the same mine as PutMine but is not marked as an RPC.
	/// </summary>
	void PutMineNONRPC(float x,float y){
		Instantiate(MinePref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	/// <summary>
	/// Finds the nearest player of either team within 100 units on the x-z plane. The comparison is
	/// strict, so on a tie the first one found wins. Nothing is placed if that player already has a
	/// shield.
	/// </summary>
	[RPC] void PutShld(float x,float y){
		
		float Mdis=100;
		GameObject target=null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("team1");//определение ближайшего игрока
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		players = GameObject.FindGameObjectsWithTag("team2");//определение ближайшего игрока
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		
		if(target!=null && !target.GetComponent<A_PlayerAI>().InShield)
		{
			GameObject shld;
			shld = Instantiate(ShldPref,new Vector3(x,0.051925637f,y),Quaternion.Euler(-90,0,0)) as GameObject;
			shld.GetComponent<A_Shield>().MeAttachedTo=target;
			target.GetComponent<A_PlayerAI>().InShield=true;
		}
		
	}
	
	/// <summary>
	/// Same nearest-player search as PutShld. The effect and the pickup spawn 0.02 forward in z,
	/// and a player already sped up is skipped.
	/// </summary>
	[RPC] void PutSpeed(float x,float y){
		
		float Mdis=100;
		GameObject target=null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("team1");//определение ближайшего игрока
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		players = GameObject.FindGameObjectsWithTag("team2");//определение ближайшего игрока
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		
		if(target!=null && !target.GetComponent<A_PlayerAI>().InSpeed)
		{
			Instantiate(SpeedPrefFX,new Vector3(x,0.051925637f,y+0.02f),Quaternion.Euler(0,0,0));
			GameObject speedUp;
			speedUp = Instantiate(SpedPref,new Vector3(x,0.051925637f,y+0.02f),Quaternion.Euler(-90,0,0)) as GameObject;
			speedUp.GetComponent<A_SpeedUp>().MeAttachedTo=target;
			target.GetComponent<A_PlayerAI>().InSpeed=true;
		}
	}
	
	[RPC] void PutBall(float x,float y){
		Instantiate(BallPref,new Vector3(x,0.26192564f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutGlue(float x,float y){
		Instantiate(GluePref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutBlock(float x,float y){
		Instantiate(BlokPref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	/// <summary>
	/// Sets A_AbilProc.turnSlowMo to 7.
	/// </summary>
	[RPC] void PutSlow(){
		A_AbilProc.turnSlowMo=7f;	
	}
	[RPC] void PutMeteor(float x,float y){
		Instantiate(MeteorPref,new Vector3(x,1.5f,y),Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360)));
		Instantiate(MeteorSmokePref,new Vector3(x,1.5f,y),Quaternion.Euler(0,0,0));
	}
	/// <summary>
	/// Targets the nearest ball within 100 units and sets it burning for 5 only if it is not
	/// already burning.
	/// </summary>
	[RPC] void PutFireball(float x,float y){
		
		float Mdis=100;
		GameObject target=null;
		GameObject[] BALL_cop = GameObject.FindGameObjectsWithTag("Ball");//определение какого игрока шарик ближе всего
		foreach(GameObject distance_temp in BALL_cop)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		if(target!=null && target.GetComponent<A_Ball>().Burning<=0)
		{
			target.GetComponent<A_Ball>().Burning=5f;
		}
	}
	[RPC] void PutPortal(float x,float y){
		Instantiate(PortalPref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutFirewall(float x,float y){
		Instantiate(FirewallPref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutRain(float x,float y){
		Instantiate(RainPref,new Vector3(x,0.01192564f,y),Quaternion.Euler(-90,0,0));	
	}
	/// <summary>
	/// Nearest player of either team. A player already carrying a card is skipped, otherwise the
	/// card is set to 20, a random clip plays and the marker child 5 is shown.
	/// </summary>
	[RPC] void PutRedCard(float x,float y){
		
		float Mdis=100;
		GameObject target=null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		players = GameObject.FindGameObjectsWithTag("team2");
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		
		if(target!=null && target.GetComponent<A_PlayerAI>().RedCard==0)
		{
			target.GetComponent<A_PlayerAI>().RedCard=20f;
			AudioSource.PlayClipAtPoint(RedCard[Random.Range(0,3)],transform.position);
			target.transform.GetChild(5).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Nearest player with Sparta at 0 gets 15, children 6 to 8 shown, and a Sparta object attached
	/// that spawns at the player's position.
	/// </summary>
	[RPC] void PutSparta(float x,float y){

		float Mdis=100;
		GameObject target=null;
		GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		players = GameObject.FindGameObjectsWithTag("team2");
		foreach(GameObject distance_temp in players)
		{
			float Dist=AWE.FindDistance2D_opt(new Vector2(distance_temp.transform.position.x,distance_temp.transform.position.z),new Vector2(x,y));
			if(Mdis>Dist){
				Mdis=Dist;
				target=distance_temp;
			}
		}
		
		if(target!=null && target.GetComponent<A_PlayerAI>().Sparta==0)
		{
			target.GetComponent<A_PlayerAI>().Sparta=15f;
			target.transform.GetChild(6).gameObject.SetActive(true);
			target.transform.GetChild(7).gameObject.SetActive(true);
			target.transform.GetChild(8).gameObject.SetActive(true);
			
			GameObject sparta;
			sparta = Instantiate(SpartaPref,target.transform.position,Quaternion.Euler(0,0,0)) as GameObject;
			sparta.GetComponent<_A_sparta>().MeAttachedTo=target;
		}
	}
	[RPC] void PutCage(float x,float y){
		Instantiate(CagePref,new Vector3(x,1.1f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutCanon(float x,float y){
		Instantiate(CanonPref,new Vector3(x,1.1f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutCow(float x,float y){
		Instantiate(CowPref,new Vector3(x,1.1f,y),Quaternion.Euler(-90,0,0));	
	}
	/// <summary>
	/// Sets the gate target on one side. With VerticalDivide off, the sign of x picks Gate1 or
	/// Gate2 and y is clamped to [-0.9, 0.9]. With it on, the sign of y picks the side and the
	/// range is [-0.9, -0.18] or [0.18, 0.9]. For example, y=0.05 with the divide on gives Gate2 a
	/// target of 0.18.
	/// </summary>
	[RPC] void Movegates(float x,float y){
		if(!A_AbilProc.VerticalDivide){
			if(x<0){
				GameObject[] gatesOne=GameObject.FindGameObjectsWithTag("Gate1");
				foreach (GameObject go in gatesOne)
				{
					if(y>0.9)y=0.9f;
					else if(y<-0.9)y=-0.9f;
					go.GetComponent<A_Gates>().Target=y;
				}
			}
			else{
				GameObject[] gatesTwo=GameObject.FindGameObjectsWithTag("Gate2");
				foreach (GameObject go in gatesTwo)
				{
					if(y>0.9)y=0.9f;
					else if(y<-0.9)y=-0.9f;
					go.GetComponent<A_Gates>().Target=y;
				}
			}
		}
		else {
			if(y<0){
				GameObject[] gatesOne=GameObject.FindGameObjectsWithTag("Gate1");
				foreach (GameObject go in gatesOne)
				{
					if(y>-0.18)y=-0.18f;
					else if(y<-0.9)y=-0.9f;
					go.GetComponent<A_Gates>().Target=y;
				}
			}
			else{
				GameObject[] gatesTwo=GameObject.FindGameObjectsWithTag("Gate2");
				foreach (GameObject go in gatesTwo)
				{
					if(y>0.9)y=0.9f;
					else if(y<0.18)y=0.18f;
					go.GetComponent<A_Gates>().Target=y;
				}
			}
		}
	}
	[RPC] void PutFans(float x,float y){
		Instantiate(FansPrefab,new Vector3(x,0.0534887490f,y),Quaternion.Euler(0,0,0));	
	}
	[RPC] void PutUFO(float x,float y){
		Instantiate(UfoPref,new Vector3(x,0.709f,y),Quaternion.Euler(-90,0,0));	
	}
	[RPC] void PutPlane(float x,float y){
		Instantiate(PlanePref,new Vector3(x,0.860343169f,y),Quaternion.Euler(0,32,0));	
	}
	[RPC] void PutRocket(float x,float y){
		Instantiate(RocketPref,new Vector3(x,1.1f,y),Quaternion.Euler(0,0,0));	
	}
	[RPC] void PutTornado(float x,float y){
		Instantiate(TornadoPref,new Vector3(x,1.1f,y),Quaternion.Euler(0,0,0));	
	}
	[RPC] void PutTurret(float x,float y){
		Instantiate(TurretPref,new Vector3(x,1.1f,y),Quaternion.Euler(0,0,0));	
	}
	
	/// <summary>
	/// Runs on the client. The master's stats and eyes go onto team1, the team the master drives
	/// here.
	/// </summary>
	[RPC] void SendServerInfo(	float set_speed,float set_accur,float set_power,
								int teamflag,int teamhat,int teamEyes,
								int TargBonus1T1,int TargBonus1T2,int TargBonus2T1,int TargBonus2T2){
		
		foreach(GameObject t in GameObject.FindGameObjectsWithTag("team1"))DestroyImmediate(t.GetComponent<A_PlayerAI>().Greenlight);
		
		AWE_trueGlobal.eyeSelectedTeam1=teamEyes;
		foreach(GameObject t in GameObject.FindGameObjectsWithTag("team1"))// все игроки 1 команды должны знать о своих СВОЙСТВАХ
		{
			t.GetComponent<A_PlayerAI>().Speed=set_speed;
			t.GetComponent<A_PlayerAI>().Accuracy=set_accur;
			t.GetComponent<A_PlayerAI>().Power=set_power;
			// An eye index of -1 selects the default EyesHappy material.
			if(AWE_trueGlobal.eyeSelectedTeam1!=-1)//соперник выбрал нестандартные глаза
			{
				t.transform.GetChild(0).renderer.material=CastomEyes1;
				// Offsets the shared material's texture by eye index: y = -index*0.0625 - 0.5, so
				// index 3 gives -0.6875. Every team1 player uses the same material and offset.
				CastomEyes1.mainTextureOffset=new Vector2(0,(-AWE_trueGlobal.eyeSelectedTeam1)*0.0625f-0.5f);
			}
			else t.transform.GetChild(0).renderer.material=EyesHappy;
		}
		
		// The bonus targets are swapped, so the master's team2 values become the client's team1
		// values and the reverse.
		AWE_trueGlobal.team1_TargSmall1=TargBonus1T2;
		AWE_trueGlobal.team2_TargSmall1=TargBonus1T1;
		AWE_trueGlobal.team1_TargSmall2=TargBonus2T2;
		AWE_trueGlobal.team2_TargSmall2=TargBonus2T1;
		targetsub1.text=AWE_trueGlobal.team1_TargSmall1+":"+AWE_trueGlobal.team2_TargSmall1;
		targetsub2.text=AWE_trueGlobal.team1_TargSmall2+":"+AWE_trueGlobal.team2_TargSmall2;
		
		// The flag values are passed by ref and may be changed before SetTeamsVisual uses them.
		A_AbilProc.CheckTeamVisualCompatiblity(true,ref teamflag,ref AWE_trueGlobal.CountrySelectedTeam2);
		A_AbilProc.SetTeamsVisual(teamflag,teamhat,
								AWE_trueGlobal.CountrySelectedTeam2,AWE_trueGlobal.hatSelectedTeam2);
		
		// Replies with the client's own team2 stats and visuals, which the master applies to its
		// team2.
		photonView.RPC("SendClientsInfo",PhotonTargets.Others,
			0.25f+AWE_trueGlobal.GradesCur[4]*0.02f,0.1f-AWE_trueGlobal.GradesCur[5]*0.008f,0.9f+AWE_trueGlobal.GradesCur[5]*0.02f,
			AWE_trueGlobal.CountrySelectedTeam2,AWE_trueGlobal.hatSelectedTeam2,AWE_trueGlobal.eyeSelectedTeam2);
	}
	
	/// <summary>
	/// Runs on the master. The client's values go onto team2, after the same compatibility check
	/// with the sides reversed.
	/// </summary>
	[RPC] void SendClientsInfo(float set_speed,float set_accur,float set_power,int teamflag,int teamhat,int teamEyes){
		A_AbilProc.CheckTeamVisualCompatiblity(false,ref AWE_trueGlobal.CountrySelectedTeam1,ref teamflag);
		A_AbilProc.SetTeamsVisual(AWE_trueGlobal.CountrySelectedTeam1,AWE_trueGlobal.hatSelectedTeam1,
								teamflag,teamhat);
		
		AWE_trueGlobal.eyeSelectedTeam2=teamEyes;
		foreach(GameObject t in GameObject.FindGameObjectsWithTag("team2"))
		{
			t.GetComponent<A_PlayerAI>().Speed=set_speed;
			t.GetComponent<A_PlayerAI>().Accuracy=set_accur;
			t.GetComponent<A_PlayerAI>().Power=set_power;
			if(AWE_trueGlobal.eyeSelectedTeam2!=-1)//соперник выбрал нестандартные глаза
			{
				t.transform.GetChild(0).renderer.material=CastomEyes2;
				CastomEyes2.mainTextureOffset=new Vector2(0,(-AWE_trueGlobal.eyeSelectedTeam2)*0.0625f-0.5f);
			}
			else t.transform.GetChild(0).renderer.material=EyesHappy;
		}
	}
	
	[RPC] void MasterGameType(int Type,int TargP1,int TargP2){
		// The client adopts the master's mode only when it differs. Target points are copied only
		// for mode 1, and the awake flags are raised for the game and both gates.
		if(AWE_trueGlobal.GameModeType != Type)
		{
			Debug.Log("!!!!ChangeGameType");
			
			Debug.Log("!!!!");
			if(Type==1) {
				AWE_trueGlobal.team1_MultyPoint=TargP1;
				AWE_trueGlobal.team2_MultyPoint=TargP2;
			}
			AWE_trueGlobal.GameModeType=Type;
			AWE_trueGlobal.AwakeGame=true;
			AWE_trueGlobal.AwakeGates1=true;
			AWE_trueGlobal.AwakeGates2=true;
		}
	}
	
	/// <summary>
	/// Receivers of the per-frame guard sync. Each writes the sender's team flag into the shared
	/// state.
	/// </summary>
	[RPC] void SendGuardModeTeam1(bool Guard){
		AWE_trueGlobal.Guard_team1=Guard;
	}
	[RPC] void SendGuardModeTeam2(bool Guard){
		AWE_trueGlobal.Guard_team2=Guard;
	}
}
