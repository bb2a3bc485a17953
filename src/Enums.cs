/// <summary>
/// The game modes in menu order; saves hold their numbers, so the order must not change.
/// </summary>
public enum ModelID
{
	Level,
	EndLess,
	Impossible,
	Zenmode,
	SpaceMode,
	FreeMode,
	ChallengeMode,
	CityMode,
	DroneMode,
	TableMode
}

public enum StatusBottle
{
	Start,
	Fly,
	EndTrue,
	EndFalse
}

public enum StatusCamera
{
	Start,
	Play,
	Fail,
	End
}

/// <summary>
/// Playing while a try is in progress, then Die after a fall or Win after a landing.
/// </summary>
public enum GameOver
{
	Playing,
	Die,
	Win
}

/// <summary>
/// The kinds of ground a map can hold, one prefab each in InitializeGame.listGround.
/// </summary>
public enum TypeGround
{
	Box,
	Table,
	Chair
}
