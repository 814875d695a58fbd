/*
 * Holds the 7 by 6 board of Coin values, with row 0 at the top, and answers the queries the game
 * and the AI make on it. Each Catena scan counts how many cells in one direction hold the given
 * coin, starting next to (x, y) and not counting that cell. Through endCoin it reports the first
 * different cell, or Block when the run reaches the board edge. BottomY finds where a dropped coin
 * lands, and CheckDown decides which columns accept a coin.
 */
namespace FallBingo
{
	public class Field
	{
		public const int WIDTH = 7;
		public const int HEIGHT = 6;

		private Coin[,] fields;

		public Field()
		{
			fields = new Coin[WIDTH, HEIGHT];
		}

		public Coin this[int x,int y]
		{
			get
			{
				// Reads one past any edge return Block, so callers can probe the cell beyond a run
				// without bounds checks; the setter has no such check.
				if( y < 0 || y == HEIGHT )//y<0は飾り
					return Coin.Block;
				if( x < 0 || x == WIDTH )//x<0は飾り
					return Coin.Block;

				return fields[x, y];
			}
			set
			{
				fields[x, y] = value;
			}
		}

		/// <summary>
		/// フィールドをクリア
		/// </summary>
		public void Clear()
		{
			for(int y = 0; y < HEIGHT; y++)
			{
				for(int x = 0; x < WIDTH; x++)
				{
					fields[x, y] = Coin.None;
				}
			}
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int LCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return LCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離(出かたっ!)
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int LCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			// Scans leftward; example: x = 3 with columns 2, 1 and 0 all holding coin gives count
			// 3, and since count equals x, endCoin becomes Block.
			for( int i =x-1; i>=0; i-- )
			{
				if( fields[i, y] != coin )
				{
					endCoin = fields[i, y];
					break;
				}
				count++;
			}
			// count equals x only when the scan ran down to column 0 without meeting a different
			// cell.
			if( x == count )
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int RCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return RCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int RCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			for( int i =x+1; i<WIDTH; i++ )
			{
				if( fields[i, y] != coin )
				{
					endCoin = fields[i, y];
					break;
				}
				count++;
			}
			if( x + count + 1 == WIDTH )
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int DCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return DCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int DCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			// Scans downward toward row HEIGHT - 1, the bottom of the board.
			for( int i =y+1; i<HEIGHT; i++ )
			{
				if( fields[x, i] != coin )
				{
					endCoin = fields[x, i];
					break;
				}
				count++;
			}
			if( y + count + 1 == HEIGHT )
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int LDCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return LDCatena(x,y,coin,out dummy);
		}


		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int LDCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			for( int i1 =x-1, i2 = y+1; i1 >=0 && i2 < HEIGHT; i1--, i2++)
			{
				if( fields[i1, i2] != coin )
				{
					endCoin = fields[i1, i2];
					break;
				}
				count++;
			}
			// Either limit ends the diagonal, so reaching column 0 or the bottom row both count as
			// the edge.
			if( x == count || y + count + 1 == HEIGHT)
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int RDCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return RDCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int RDCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			for( int i1 =x+1, i2 = y+1; i1 < WIDTH && i2 < HEIGHT; i1++, i2++ )
			{
				if( fields[i1, i2] != coin )
				{
					endCoin = fields[i1, i2];
					break;
				}
				count++;
			}
			if( x + count + 1 == WIDTH || y + count + 1 == HEIGHT)
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int LUCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return LUCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int LUCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			for( int i1 =x-1, i2 = y-1; i1 >=0 && i2 >= 0; i1--, i2-- )
			{
				if( fields[i1, i2] != coin )
				{
					endCoin = fields[i1, i2];
					break;
				}
				count++;
			}
			if( x == count || y == count)
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		public int RUCatena(int x, int y, Coin coin)
		{
			Coin dummy = Coin.None;
			return RUCatena(x,y,coin,out dummy);
		}

		/// <summary>
		/// 最も近い異色のコマまでの距離
		/// </summary>
		/// <param name="endCoin">最終的なコマ</param>
		public int RUCatena(int x, int y, Coin coin, out Coin endCoin)
		{
			int count = 0;
			endCoin = Coin.None;
			for( int i1 =x+1, i2 = y-1; i1 < WIDTH && i2 >= 0; i1++, i2-- )
			{
				if( fields[i1, i2] != coin )
				{
					endCoin = fields[i1, i2];
					break;
				}
				count++;
			}
			if( x + count + 1 == WIDTH || y == count)
				endCoin = Coin.Block;//端っこ
			return count;
		}

		/// <summary>
		/// フィールドの下端のY座標(空の場合はHEIGHT)
		/// </summary>
		public int BottomY( int i )
		{
			// Rows run top to bottom, so the first occupied row is the top of the stack; example:
			// coins at rows 4 and 5 return 4, and the next coin lands at row 3.
			for( int j = 0; j < HEIGHT; j++ )
			{
				if( fields[i, j] != Coin.None )
				{
					return j;
				}
			}

			return HEIGHT;
		}

		/// <summary>
		/// 指定位置に配置可能かチェック
		/// </summary>
		public bool CheckDown( int i )
		{
			// A column accepts a coin when it or a neighbouring column already holds one; fullness
			// is not checked here, so callers test BottomY > 0 themselves.
			if( BottomY( i ) < HEIGHT ) return true;

			if( i > 0 && BottomY( i - 1 ) < HEIGHT ) return true;

			if( i < WIDTH - 1 && BottomY( i + 1 ) < HEIGHT ) return true;

			return false;
		}
	}

}
