/*
 * Draws the cage image with alpha blending at the position from Config, loading the texture on
 * first use and releasing it on Dispose.
 */
using System;

using Yanesdk.Draw;
using Yanesdk.Math;
using Yanesdk.Ytl;

namespace FallBingo.Task
{
	class DrawCageTask : DrawTaskBase , IDisposable
	{
		GlTexture cageTexture;

		protected override int	Task( GameInfo info )
		{
			if( cageTexture == null )
				{
					cageTexture = new GlTexture();
					cageTexture.Load( "data/cage.png" );
				}

				//α ブレンド開始
				info.Screen.BlendSrcAlpha();

				{
					int x, y;
					x = info.Config.CagePos.X;
					y = info.Config.CagePos.Y;

					info.Screen.Blt(cageTexture, x, y);
				}

				//α ブレンド終了
				info.Screen.BlendDisable();
				// Blending was switched off before returning so later drawing tasks start
				// unblended.
				return	YanesdkResult.NoError;
		}

		public void Dispose()
		{
			if( cageTexture != null )
				cageTexture.Dispose();
		}
	}
}
