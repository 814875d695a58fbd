/*
 * Base for drawing tasks: runs the drawing step only on frames that the FPS timer does not skip.
 */
using Yanesdk.Draw.C;
using Yanesdk.System;
using Yanesdk.Ytl;

namespace FallBingo.Task
{
	/// <summary>
	/// 描画を行うタスク基礎
	/// </summary>
	abstract class	DrawTaskBase : TaskBase
	{
		/// <summary>
		/// このフレームに描画を行うかどうか
		/// </summary>
		protected abstract int	Task( GameInfo info );

		public override int	Task( object o )
		{
			// The task controller passes GameInfo in as an object.
			var	info	= (GameInfo)o;

			if( info.FpsTimer.ToBeSkip == false )
				return Task( info );

			return	YanesdkResult.NoError;
		}
	}
}
