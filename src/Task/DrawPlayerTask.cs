/*
 * Draws the held coin and every cage cell from the PlayerTask given at construction. Textures load
 * once from the configured definition file, and drawing runs between enabling source-alpha
 * blending and disabling it.
 */
using System.Drawing;
using Yanesdk.Draw;

namespace FallBingo.Task
{
	class DrawPlayerTask : DrawTaskBase
	{
		const int
			COIN_WIDTH = 64,
			COIN_HEIGHT = 64;

		PlayerTask player;
		TextureLoader textureLoader;
		
		protected override int Task(GameInfo info)
		{
			if (textureLoader == null)
			{
				textureLoader = new TextureLoader();
				textureLoader.LoadDefFile(info.Config.TextureDefFile);
			}
			info.Screen.BlendSrcAlpha();
			
			DrawActiveCoin(info);
			DrawCage(info);
			
			info.Screen.BlendDisable();
			return 0;
		}
		
		void DrawActiveCoin(GameInfo info)
		{
			// Snaps the held coin to a 64-pixel column, clamped to the cage: with CagePos.X 100
			// and ActivePos.X 250, (150/64)*64+100 gives 228; anything past 100+384 stays at 484.
			int x = player.ActivePos.X;
			if (x < info.Config.CagePos.X)
			{
				x = info.Config.CagePos.X;
			}
			else if (x > info.Config.CagePos.X + COIN_WIDTH * 6)
			{
				x = info.Config.CagePos.X + COIN_WIDTH * 6;
			}
			else
			{
				x = ((x - info.Config.CagePos.X) / COIN_WIDTH) * COIN_WIDTH + info.Config.CagePos.X;
			}
			DrawCoins(info.Screen, x, player.ActivePos.Y, player.ActiveCoin);
		}
		
		void DrawCage(GameInfo info)
		{
			Point pos = info.Config.CagePos;
			for (int x = 0; x < Field.WIDTH; x++)
			{
				for (int y = 0; y < Field.HEIGHT; y++)
				{
					int
						screenX = pos.X + x * COIN_WIDTH,
						screenY = pos.Y + y * COIN_HEIGHT;
					DrawCoins(info.Screen, screenX, screenY, player.Fields[x, y]);
				}
			}
		}
		
		void DrawCoins(Yanesdk.Draw.Screen2DGl screen, int x, int y, Coin coin)
		{
			if (coin == Coin.None)
			{
				return;
			}
			// Player1 uses texture 0; any other non-empty coin, Block included, uses texture 1.
			int idx = (coin == Coin.Player1) ? 0 : 1;
			screen.Blt(textureLoader.GetTexture(idx), x, y);
		}

		public DrawPlayerTask(PlayerTask player)
		{
			this.player = player;
		}
	}
}
