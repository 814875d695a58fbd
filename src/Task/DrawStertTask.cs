/*
 * Selects the screen as the drawing target, as the first drawing step of a frame.
 */
using Yanesdk.Ytl;
using Yanesdk.System;
using Yanesdk.Draw;
using Yanesdk.Draw.C;

namespace FallBingo.Task
{
	/// <summary>
	/// 描画を行うタスク(rootから一番近いとこで呼び出してる)
	/// </summary>
	class	DrawStertTask : DrawTaskBase
	{
		protected override int	Task( GameInfo info )
		{
			info.Screen.Select();

			return	YanesdkResult.NoError;
		}
	}
}
