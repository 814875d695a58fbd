/*
 * Gives each GameInfo one System.Random, made with it, for shared use.
 */
using System;

using Yanesdk.Draw;
using Yanesdk.Sound;
using Yanesdk.System;

namespace FallBingo
{
	partial class GameInfo
	{
		Random random = new Random();
		
		public Random Random
		{
			get
			{
				return random;
			}
		}
	}
}
