/*
 * Updates the timer, keyboard and mouse input each frame, and terminates the task controller when
 * the scene controller ends or key 0 is pushed.
 */
using Yanesdk.System;
using Yanesdk.Ytl;
using Yanesdk.Input;
using Yanesdk.Draw;
using Yanesdk.Math;
using Yanesdk.Timer;

namespace FallBingo.Task
{
	/// <summary>
	/// 各種システムを更新するタスク
	/// </summary>
	class	SystemTask : TaskBase
	{
		public override int	Task( object o )
		{
			var	info	= (GameInfo)o;

			info.Timer.Update();			// 時間を更新
			info.Key.Update();				// キー入力を更新

			info.MouseInput.Update();		// マウスの入力状態を更新


			//マネージャの更新
			if( info.SceneController.End || info.Key.IsPush( 0 ))
			{
				info.TaskController.Terminate();
				return	1;
			}

			return	YanesdkResult.NoError;
		}
	}
}
