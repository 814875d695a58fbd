/*
 * Entry point: runs the WinForms loop on Windows, otherwise a manual loop that polls SDL events,
 * runs all tasks and waits for the next frame until the controller ends.
 */
using System.Windows.Forms;

using Yanesdk.Draw;
using Yanesdk.System;

using FallBingo.Task;

namespace FallBingo
{
	public class	Program
	{
		static void	Main()
		{
			using( var	info = new GameInfo() )
			{
				if( Platform.IsWindows )
				{
					Application.Run( info.GameWindow );
				}
				else
				{
					while( !info.TaskController.End )
					{
						// Windows系では使わないので、SDLのイベントキューをクリアする必要がある
						if( SDLFrame.PollEvent() != Yanesdk.Ytl.YanesdkResult.NoError )
							break;

						info.TaskController.CallTask( info );
						info.FpsTimer.WaitFrame();
					}
				}
			}
		}
	}
}
