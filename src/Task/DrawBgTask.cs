/*
 * Draws the background image at the screen origin on each rendered frame, loading the texture on
 * first use and releasing it on Dispose.
 */
using System;

using Yanesdk.Draw;
using Yanesdk.Math;
using Yanesdk.Ytl;

namespace FallBingo.Task
{
	class DrawBgTask : DrawTaskBase , IDisposable
	{
		GlTexture bgTexture;

		protected override int	Task( GameInfo info )
		{
			if( bgTexture == null )
			{
				bgTexture = new GlTexture();
				bgTexture.Load("data/rena.png");
			}
			info.Screen.Blt(bgTexture,0,0);

			return	YanesdkResult.NoError;
		}

		public void Dispose()
		{
			if( bgTexture != null )
				bgTexture.Dispose();
		}
	}
}
