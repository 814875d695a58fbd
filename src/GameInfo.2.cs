using System;

using Yanesdk.Draw;
using Yanesdk.Ex;
using Yanesdk.Fps;
using Yanesdk.Sound;
using Yanesdk.System;

namespace FallBingo
{
	class GameInfo : Yanesdk.System.Game
	{
		Config config;
		Random random = new Random();
		
		public Random Random
		{
			get
			{
				return random;
			}
		}
		
		public Config Config
		{
			get
			{
				return config;
			}
		}

		public GameInfo() : base(new ScreenSetting(false, 640, 480, "Fall Bingo"))
		{
			this.IsMouseVisible = false;
			Initialize();
		}

		~GameInfo()
		{
			Terminate();
		}
	}
}
