/*
 * Chooses the computer's column by scoring every playable column for both players, then picking at
 * random among the best. GetResult reads the Field shared through SetFields and finds each
 * column's landing row with BottomY. It scores each column by feeding run lengths from the Field
 * Catena scans through the weight table, across, diagonally and downward. It lowers columns where
 * the cell just above the landing cell would complete a line. It then ranks columns for each
 * player and returns a random pick from the more urgent player's list.
 */
namespace FallBingo.Task.AI
{
	class AI1 : AbsAI
	{
		/// <summary>
		/// Score indexed by the number of same-coin neighbours in a line; 3 or more neighbours plus
		/// the new coin make the four in a row that CheckWin treats as a win, so indexes 3 to 5 all
		/// equal REACH.
		/// </summary>
		private long[] weight = new long[]{
			0,				
			8,				
			64,				
			1<<12,			
			1<<12,			
			1<<12,			
		};


		/// <summary>
		/// Score for columns that cannot be played; it stays in place for full columns and for
		/// columns CheckDown rejects.
		/// </summary>
		private const long LOW_MAX = -0x1000;
		private const long REACH = 0x1000;
		/// <summary>
		/// Replaces the 64 of a two-neighbour horizontal run when both of its open ends can be
		/// filled at once.
		/// </summary>
		private const long CHECK_MATE = 0x200;

		public override int GetResult(GameInfo info)
		{


			long[] tateWeightP1 = new long[Field.WIDTH];
			long[] tateWeightP2 = new long[Field.WIDTH];
			int[] bottom = new int[Field.WIDTH];

			for( int x = 0; x < Field.WIDTH; ++x )
			{
				// bottom[x] is the topmost occupied row, with row 0 at the top, so a coin would
				// land at bottom[x] - 1; an empty column gives HEIGHT.
				bottom[x] = fields.BottomY( x );
				tateWeightP1[x] = LOW_MAX;
				tateWeightP2[x] = LOW_MAX;
			}


			for( int x = 0; x < Field.WIDTH; ++x )
			{
				if( fields.CheckDown( x ) == false )
					continue;

				//横
				if( bottom[x] != 0 )
				{
					// A result of 64 here means exactly two horizontal neighbours, with at least
					// one end not blocked.
					tateWeightP1[x] = GetWeight( Coin.Player1, bottom, x, fields.LCatena, fields.RCatena );
					if( tateWeightP1[x] == 8 * 8 )
					{
						int left = 0, right = 0;
						left = fields.LCatena( x, bottom[x] - 1, Coin.Player1, out Coin leftEnd );
						right = fields.RCatena( x, bottom[x] - 1, Coin.Player1, out Coin rightEnd );
						if( leftEnd == Coin.None && rightEnd == Coin.None )//上がブロックの場合は戻る、上に同じようなのがいたらだめ
						{
							// Row bottom[x] is one below the landing row; the cells just past both
							// ends must already have support for the ends to be playable now, and
							// the indexer reports the floor row HEIGHT as Block.
							Coin leftBelow = fields[x - left - 1, bottom[x]];
							Coin rightBelow = fields[x + right + 1, bottom[x]];
							if( leftBelow != Coin.None && rightBelow != Coin.None )
								tateWeightP1[x] = CHECK_MATE;
						}
					}
					tateWeightP2[x] = GetWeight( Coin.Player2, bottom, x, fields.LCatena, fields.RCatena );
					if( tateWeightP2[x] == 8 * 8 )
					{
						int left = 0, right = 0;
						left = fields.LCatena( x, bottom[x] - 1, Coin.Player2, out Coin leftEnd );
						right = fields.RCatena( x, bottom[x] - 1, Coin.Player2, out Coin rightEnd );
						if( leftEnd == Coin.None && rightEnd == Coin.None )//上がブロックの場合は戻る、上に同じようなのがいたらだめ
						{
							Coin leftBelow = fields[x - left - 1, bottom[x]];
							Coin rightBelow = fields[x + right + 1, bottom[x]];
							if( leftBelow != Coin.None && rightBelow != Coin.None )
								tateWeightP2[x] = CHECK_MATE;
						}
					}

					//斜め
					tateWeightP1[x] += GetWeight( Coin.Player1, bottom, x, fields.LDCatena, fields.RUCatena );
					tateWeightP2[x] += GetWeight( Coin.Player2, bottom, x, fields.LDCatena, fields.RUCatena );
					tateWeightP1[x] += GetWeight( Coin.Player1, bottom, x, fields.LUCatena, fields.RDCatena );
					tateWeightP2[x] += GetWeight( Coin.Player2, bottom, x, fields.LUCatena, fields.RDCatena );

					//ギリギリじゃないんだけど、下に持ってこれたらハメ成功する。
					int count = 0;
					// Vertical run below the landing cell; only downward is scanned because
					// nothing lies above the top coin.
					count = fields.DCatena( x, bottom[x] - 1, Coin.Player1, out Coin endCoinPlayer1 );
					tateWeightP1[x] += weight[count];

					count = fields.DCatena( x, bottom[x] - 1, Coin.Player2, out Coin endCoinPlayer2 );
					tateWeightP2[x] += weight[count];


					//こっちの方がすげえ重要
					//ギリギリじゃないんだけど、下に持ってこれたらリーチになる。
					long lp1 = 0, lp2 = 0;
					// Runs only when a cell exists above the landing cell; that upper cell is the
					// one the next coin dropped in this column would occupy, and lp1 and lp2 score
					// it.
					if( bottom[x] > 1 )//３段目以下なら
					{
						//タテ？
						count = 0;
						count += fields.LCatena( x, bottom[x] - 2, Coin.Player1 );
						count += fields.RCatena( x, bottom[x] - 2, Coin.Player1 );
						// Example: two Player1 neighbours to the left of that upper cell and one
						// to the right give weight[3] = 4096, which reaches REACH.
						lp1 += weight[count];

						count = 0;
						count += fields.LCatena( x, bottom[x] - 2, Coin.Player2 );
						count += fields.RCatena( x, bottom[x] - 2, Coin.Player2 );
						lp2 += weight[count];


						//斜め
						count = 0;
						count += fields.LDCatena( x, bottom[x] - 2, Coin.Player1 );
						count += fields.RUCatena( x, bottom[x] - 2, Coin.Player1 );
						lp1 += weight[count];

						count = 0;
						count += fields.LDCatena( x, bottom[x] - 2, Coin.Player2 );
						count += fields.RUCatena( x, bottom[x] - 2, Coin.Player2 );
						lp2 += weight[count];


						count = 0;
						count += fields.LUCatena( x, bottom[x] - 2, Coin.Player1 );
						count += fields.RDCatena( x, bottom[x] - 2, Coin.Player1 );
						lp1 += weight[count];

						count = 0;
						count += fields.LUCatena( x, bottom[x] - 2, Coin.Player2 );
						count += fields.RDCatena( x, bottom[x] - 2, Coin.Player2 );
						lp2 += weight[count];

						// The next coin in this column would land on a Player1 winning cell, while
						// this column wins nothing for Player1 now, so the score drops below every
						// non-negative one.
						if( lp1 >= REACH && tateWeightP1[x] < REACH )//自分が強
						{
							tateWeightP1[x] = -2;
						}

						if( tateWeightP2[x] < REACH )
						{
							if( lp2 >= REACH && tateWeightP2[x] < REACH )//相手が強
							{
								tateWeightP2[x] = -1;
							}


							// Player2's score follows Player1's -2 unless Player2 can win at this
							// column.
							if( tateWeightP1[x] == -2 )
							{
								tateWeightP2[x] = -2;//自分が強い場合、最悪の場合があるので防がないと
							}
						}
					}
				}
			}

			int[] targetP1 = new int[Field.WIDTH];
			int[] targetP2 = new int[Field.WIDTH];

			int targetP1Max = 0;
			int targetP2Max = 0;

			targetP1[0] = 0;
			targetP2[0] = 0;
			{
				// targetP1[x] is the highest-scoring column among columns x to 6, and the strict
				// comparison keeps the first one on ties; this is not a full sort.
				for( int x = 0; x < 6; x++ )
				{
					int t1 = x;
					int t2 = x;
					for( int y = x + 1; y < Field.WIDTH; y++ )
					{
						if( tateWeightP1[t1] < tateWeightP1[y] )//自分が大きい
						{
							t1 = y;
						}
						if( tateWeightP2[t2] < tateWeightP2[y] )//相手が大きい
						{
							t2 = y;
						}
					}
					targetP1[x] = t1;
					targetP2[x] = t2;
				}
			}

			//どれくらい、自分にとって有効な手が多いかを、どれくらい有効でない手が多いかをカウント
			targetP1Max = 0;
			targetP2Max = 0;
			// targetP1Max counts the further entries that share the best entry's tier: winning
			// (REACH or more), non-negative, or anything but LOW_MAX.
			if( tateWeightP1[targetP1[0]] >= REACH )//リーチかできる手があるなら書き換える
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP1[targetP1[x]] >= REACH )
						targetP1Max++;
					else
						break;
				}
			}
			else if( tateWeightP1[targetP1[0]] >= 0 )//フツー
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP1[targetP1[x]] >= 0 )
						targetP1Max++;
					else
						break;
				}
			}
			else//どうにもならん
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP1[targetP1[x]] == LOW_MAX )
						break;
					else
						targetP1Max++;
				}
			}

			if( tateWeightP2[targetP2[0]] >= REACH )//リーチかできる手があるなら書き換える
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP2[targetP2[x]] >= REACH )
						targetP2Max++;
					else
						break;
				}
			}
			else if( tateWeightP2[targetP2[0]] >= 0 )//フツー
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP2[targetP2[x]] >= 0 )
						targetP2Max++;
					else
						break;
				}
			}
			else if( tateWeightP2[targetP2[0]] == -1 )//どちらもマイナス
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP2[targetP2[x]] >= -1 )
						targetP2Max++;
					else
						break;
				}
			}
			else//どちらもどうにもならん
			{
				for( int x = 1; x < Field.WIDTH; x++ )
				{
					if( tateWeightP2[targetP2[x]] == LOW_MAX )
						break;
					else
						targetP2Max++;
				}
			}

			//やっと手が決まったけど、これでOKな確率は50%
			//ランダムでもっと面白くなるかも(ここでランダムにすると半分の勝率は必ず獲得できる)

			//相手が大したことない場合に、いい手を打つと相当いい手を打っても同じ数価値がないというか期待値が上がらないので、
			//自分の手だけでなく、相手の手を鑑みて、手を打つ必要がある
			//すべての手の価値の和が自分よりも相手のほうが大きい手を優先
			//自分の方が大きいのは①リーチの数
			if( tateWeightP2[targetP2[0]] >= REACH )//相手にリーチ
			{
				//相手をリーチができる手
				return targetP2[info.Rand.GetRand( targetP2Max + 1 )];
			}
			else if( tateWeightP1[targetP1[0]] >= REACH )//自分にリーチ
			{
				//自分をリーチができる手
				return targetP1[info.Rand.GetRand( targetP1Max + 1 )];
			}
			else if( tateWeightP1[targetP1[0]] > tateWeightP2[targetP2[0]] )
			{
				//自分に有利な手
				return targetP1[info.Rand.GetRand( targetP1Max + 1 )];
			}
			else
			{
				//相手に有利な手
				return targetP2[info.Rand.GetRand( targetP2Max + 1 )];
			}
		}

		long GetWeight( Coin coin, int[] bottoms, int x, GetCatena getCatenaL, GetCatena getCatenaR )
		{
			// Scores one line through the landing cell of column x for coin, using the two scans
			// passed in as opposite directions.
			Coin pCoin;
			if( coin == Coin.Player1 )
				pCoin = Coin.Player2;
			else if( coin == Coin.Player2 )
				pCoin = Coin.Player1;
			else
				return LOW_MAX;

			//上に同じようなのがあったらダメ
			if( fields[3, bottoms[x] - 1] == pCoin )
				return 0;

			int l = 0, r = 0;
			l = getCatenaL( x, bottoms[x] - 1, coin, out Coin leftEnd );
			r = getCatenaR( x, bottoms[x] - 1, coin, out Coin rightEnd );
			// A run too short to reach four is worthless when both ends are blocked by the other
			// coin or by Block. Example: one neighbour on each side, the opponent on the left and
			// the edge on the right gives 0; with one end empty it gives weight[2] = 64.
			if( l + r < 3 && leftEnd != Coin.None && rightEnd != Coin.None )
				return 0;

			return weight[l + r];
		}

		/// <summary>
		/// Matches the out-parameter overloads of the Field scans, so GetWeight can take any pair
		/// of directions.
		/// </summary>
		private delegate int GetCatena( int x, int y, Coin coin, out Coin endCoin );
	}
}
