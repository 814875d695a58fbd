/*
 * Shows the result overlay once the watched PlayerTask reaches Win or Draw. Textures are loaded
 * lazily on the first drawn frame, the coin images through the definition file named in Config.
 * The win case shows the winner's coin texture, and the draw case shows both coin textures.
 */
using System;

using Yanesdk.Draw;
using Yanesdk.Math;
using Yanesdk.Ytl;

namespace FallBingo.Task
{
	class DrawWinTask : DrawTaskBase , IDisposable
	{
		PlayerTask player;
		TextureLoader textureLoader;
		GlTexture winTexture;
		GlTexture drawTexture;

		protected override int	Task( GameInfo info )
		{
			if( textureLoader == null )
			{
				textureLoader = new TextureLoader();
				textureLoader.LoadDefFile(info.Config.TextureDefFile);
			}
			if( winTexture == null )
			{
				winTexture = new GlTexture();
				winTexture.Load("data/Win.png");
			}
			if(drawTexture == null)
			{
				drawTexture = new GlTexture();
				drawTexture.Load("data/Draw.png");
			}

			// No overlay is drawn during Select or Fall.
			if(player.State != PlayerTask.States.Win && player.State != PlayerTask.States.Draw) return YanesdkResult.NoError;

			//α ブレンド開始
			info.Screen.BlendSrcAlpha();

			switch(player.State)
			{
				case PlayerTask.States.Win:
					info.Screen.Blt(winTexture,0,0);
					int num;
					// The active coin is not switched after a winning move, so it is the winner;
					// Player1 maps to texture 0 and Player2 to texture 1.
					if(player.ActiveCoin == Coin.Player1) num = 0;
					else num = 1;
					info.Screen.Blt(textureLoader.GetTexture(num),288,150);
					break;
				case PlayerTask.States.Draw:
					info.Screen.Blt(drawTexture,0,0);
					info.Screen.Blt(textureLoader.GetTexture(0),250,150);
					info.Screen.Blt(textureLoader.GetTexture(1),350,150);
					break;
			}

			//α ブレンド終了
			info.Screen.BlendDisable();
			return	YanesdkResult.NoError;
		}

		public DrawWinTask(PlayerTask player)
		{
			this.player = player;
		}

		public void Dispose()
		{
			if( winTexture != null )
				winTexture.Dispose();
			if( drawTexture != null )
				drawTexture.Dispose();
		}
	}
}
