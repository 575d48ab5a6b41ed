public enum gameMode {
	win,
	score,
	lead,
	twogates,
	cleansheet,
	draw,
	lose,
	fireball,
	hockey
}
