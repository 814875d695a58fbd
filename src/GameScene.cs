/*
 * Runs one game round as a task. Its first call registers the player task and four drawing tasks,
 * two of which share that PlayerTask instance. Each later call finds the player task by id and,
 * once it is missing or in GameOver, kills all five, calls ReturnScene and returns 1. Looping
 * background music starts on construction; Dispose releases it.
 */
using System;

using Yanesdk.Sound;
using Yanesdk.System;
using FallBingo.Task;

namespace FallBingo
{
	class GameScene : TaskBase, IDisposable
	{
		bool initialized = false;
		Sound bgm = new Sound();

		public override int Task(object o)
		{
			GameInfo info = (GameInfo) o;
			if (!initialized)
			{
				// With no ready config nothing is registered, so the scene leaves at once.
				if (!info.Config.IsReady)
				{
					info.SceneController.ReturnScene();
					return 1;
				}
				PlayerTask playerTask = new PlayerTask(info);
				info.TaskController.AddTask(playerTask, (int) Tasks.Player);
				info.TaskController.AddTask(new DrawBgTask(), (int) Tasks.DrawBg);
				info.TaskController.AddTask(new DrawPlayerTask(playerTask), (int) Tasks.DrawPlayer);
				info.TaskController.AddTask(new DrawCageTask(), (int) Tasks.DrawCage);
				info.TaskController.AddTask(new DrawWinTask(playerTask), (int) Tasks.DrawWin);
				initialized = true;
			}

			PlayerTask player = info.TaskController.GetTask((int) Tasks.Player) as PlayerTask;
			if (player == null || player.State == PlayerTask.States.GameOver)
			{
				info.TaskController.KillTask((int) Tasks.DrawPlayer);
				info.TaskController.KillTask((int) Tasks.DrawBg);
				info.TaskController.KillTask((int) Tasks.DrawCage);
				info.TaskController.KillTask((int) Tasks.DrawWin);
				info.TaskController.KillTask((int) Tasks.Player);
				info.SceneController.ReturnScene();
				return 1;
			}
			
			return 0;
		}

		public GameScene()
		{
			bgm.Load(@"data/loop1.ogg");
			bgm.Loop = -1;
			bgm.Volume = 0.5f;
			bgm.Play();
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			bgm.Dispose();
		}

		#endregion
	}
}
