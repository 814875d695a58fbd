/*
 * Task ids; AddTask, GetTask and KillTask address tasks by these values.
 */
namespace FallBingo
{
	enum Tasks
	{
		System = 0,
		SceneControler,
		Player,
		DrawStert,
		DrawBg,
		DrawPlayer,
		DrawCage,
		DrawWin,
		DrawEnd
	}
}
