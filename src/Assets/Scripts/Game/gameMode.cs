// GameModeType values by name: only hockey (8) is read (A_tournamentAI).
public enum gameMode {
	hockey = 8
}
