/*
 * Builds and owns the shared game services: timers, input, random numbers, config, the task and
 * scene controllers, and the window. The constructor registers the system, scene and draw start
 * and end tasks, then enters the game scene. It opens a WinForms window with mouse input on
 * Windows, or an SDL window elsewhere, and Dispose releases them.
 */
using System;

using Yanesdk.Draw;
using Yanesdk.Input;
using Yanesdk.Math;
using Yanesdk.System;
using Yanesdk.Timer;

using FallBingo.Task;

namespace FallBingo
{
	partial class	GameInfo : IDisposable
	{
		public readonly FixTimer	Timer;
		public readonly Key1		Key;
		public readonly Rand		Rand;
		public readonly FpsTimer	FpsTimer;

		public readonly Config		Config;
		public readonly MouseInput	MouseInput;

		public readonly TaskController		TaskController;
		public readonly SceneController <Scenes>	SceneController;

		/// <summary>
		/// Returns the screen of whichever window the constructor created.
		/// </summary>
		public Screen2DGl	Screen
		{
			get
			{
				if( !Platform.IsWindows )
					return SDLWindow.Screen;
				return GameWindow.Screen;
			}
		}
		public readonly GameWindow	GameWindow;
		public readonly SDLWindow2DGl	SDLWindow;

		public GameInfo()
		{
			FileSys.AddArchiver( new FileArchiverZip() );

			TaskController	= new TaskController();
			SceneController	= new SceneController<Scenes>();
			SceneController.TaskFactory = new MySceneFactory();
			Timer			= new FixTimer();
			Key				= new Key1();
			Rand			= new Rand();
			// Seeded once here; AI1 draws its random column picks from this instance.
			Rand.Randomize();
			FpsTimer		= new FpsTimer();
			FpsTimer.Fps	= 30;
			Config			= new Config();

			TaskController.AddTask( new SystemTask(), (int) Tasks.System );
			TaskController.AddTask( SceneController, (int) Tasks.SceneControler );

			TaskController.AddTask( new DrawStertTask(), (int) Tasks.DrawStert );
			TaskController.AddTask( new DrawEndTask(), (int) Tasks.DrawEnd );

			SceneController.JumpScene( Scenes.Game );


			// On Windows the form and the mouse are created and SDLWindow stays null; on other
			// platforms MouseInput stays null.
			if( Platform.IsWindows )
			{
				GameWindow		= new GameWindow( 640, 480, this );
				MouseInput		= new MouseInput( GameWindow, true );
				return;
			}

			SDLWindow	= new SDLWindow2DGl();
			SDLWindow.SetCaption("FallBingo!! v001");
			SDLWindow.SetVideoMode( 640, 480, 0 );
		}

		public void Dispose()
		{
			// Only one of the two windows exists, hence the null checks.
			if( SDLWindow != null )
				SDLWindow.Dispose();
			if( GameWindow != null )
				GameWindow.Dispose();
			Key.Dispose();
			if( MouseInput != null )
				MouseInput.Dispose();

			TaskController.Dispose();

			SDLFrame.Quit();
		} // public void Dispose()
	}
}
