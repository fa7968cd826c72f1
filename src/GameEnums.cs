using UnityEngine;

/// <summary>
/// The run's phases, in the order a run goes through them.
/// </summary>
public enum GameState
{
	GameReady,
	GameRunning,
	GamePaused,
	GameOver
};

/// <summary>
/// The power-up a slot holds; Ordinary (0) is an empty slot.
/// </summary>
public enum PlayerState
{
	Ordinary,
	Magnetron,
	Invincible,
	Sprinter,
	CoinDoubler,
	DoubleScorer
};

public enum PlayerAnimations
{
	None,
	Jump,
	Roll,
	DeadOne,
	DeadTwo,
	Hit,
	LeftStep,
	RightStep,
	Kick,
	Idle
};

public enum SwipeDirection
{
	NO_SWIPE,
	UP,
	DOWN,
	LEFT,
	RIGHT
};

public enum TutorialState
{
	none,
	Jump,
	Left,
	right
};
