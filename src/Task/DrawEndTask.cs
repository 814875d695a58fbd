/*
 * Presents the finished frame by updating the screen, as the last drawing step.
 */
using Yanesdk.Ytl;
using Yanesdk.System;
using Yanesdk.Draw.C;

namespace FallBingo.Task
{
	/// <summary>
	/// 描画を行うタスク(rootから一番遠いとこで呼び出してる)
	/// </summary>
	class	DrawEndTask : DrawTaskBase
	{
		protected override int	Task( GameInfo info )
		{
			info.Screen.Update();

			return	YanesdkResult.NoError;
		}
	}
}
