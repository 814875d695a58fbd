/*
 * Plays the game end to end under xUnit, with no real window loop. Each test builds a GameInfo,
 * steps frames by calling TaskController.CallTask itself, and gives clicks by invoking Control's
 * protected mouse handlers on the GameWindow. Field pictures are strings of rows from the top, and
 * Fill writes them into a Field through its indexer. Tests run one at a time because one test
 * rewrites the shared data/FallBingo.ini.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

using FallBingo.Task;
using FallBingo.Task.AI;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace FallBingo.Tests
{
	/// <summary>
	/// The game as Program builds it, its frames run through TaskController,
	/// the mouse given as GameWindow's own mouse events.
	/// </summary>
	public class GameTests
	{
		/// <summary>
		/// Steps at most 500 frames and stops as soon as until holds. until is then checked once
		/// more, so a state that is never reached fails the test instead of hanging it.
		/// </summary>
		static void RunFrames( GameInfo info, Func<bool> until )
		{
			for( int i = 0; i < 500 && !until(); i++ )
				info.TaskController.CallTask( info );
			Assert.True( until() );
		}

		/// <summary>
		/// The game counts as started once the DrawWin slot is filled. The Player slot is then cast
		/// to PlayerTask, and the cast throws if another task sits there.
		/// </summary>
		static PlayerTask Start( GameInfo info )
		{
			RunFrames( info, () => info.TaskController.GetTask( (int)Tasks.DrawWin ) != null );
			return (PlayerTask)info.TaskController.GetTask( (int)Tasks.Player );
		}

		static void Click( GameInfo info, int x )
		{
			// The left-button event is placed on Config.SelectLine. The move is sent before the
			// press, in the order a real click arrives. Reflection is needed because both handlers
			// are protected on Control.
			var e = new MouseEventArgs( MouseButtons.Left, 1, x, info.Config.SelectLine, 0 );
			foreach( var name in new[] { "OnMouseMove", "OnMouseDown" } )
				typeof( Control ).GetMethod( name, BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( info.GameWindow, new object[] { e } );
		}

		static void ClickColumn( GameInfo info, int column )
		{
			// Aims at the middle of a 64-pixel column counted from CagePos.X. With CagePos
			// (96,80), column 3 gives 96 + 192 + 32 = 320.
			Click( info, info.Config.CagePos.X + column * 64 + 32 );
		}

		/// <summary>
		/// Rows from the top, split by '/': '1' and '2' are the players' coins.
		/// </summary>
		static void Fill( Field field, string picture )
		{
			// Every cell is overwritten, and any character other than '1' or '2' (such as '.')
			// clears it. The picture needs at least Field.HEIGHT rows of Field.WIDTH characters,
			// or the indexing throws.
			var rows = picture.Split( '/' );
			for( int y = 0; y < Field.HEIGHT; y++ )
				for( int x = 0; x < Field.WIDTH; x++ )
					field[x, y] = rows[y][x] == '1' ? Coin.Player1 : rows[y][x] == '2' ? Coin.Player2 : Coin.None;
		}

		/// <summary>
		/// After one move from each side this is 2, so the tests use it to tell when the computer
		/// has replied.
		/// </summary>
		static int CoinCount( Field field )
		{
			int count = 0;
			for( int y = 0; y < Field.HEIGHT; y++ )
				for( int x = 0; x < Field.WIDTH; x++ )
					if( field[x, y] != Coin.None )
						count++;
			return count;
		}

		[Fact]
		public void Start_RegistersPlayerAndDrawTasks()
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );

				Assert.NotNull( player );
				foreach( var task in new[] { Tasks.DrawBg, Tasks.DrawPlayer, Tasks.DrawCage, Tasks.DrawWin } )
					Assert.NotNull( info.TaskController.GetTask( (int)task ) );
				Assert.Equal( new System.Drawing.Point( 96, 80 ), info.Config.CagePos );
				Assert.Equal( PlayerTask.States.Select, player.State );
				Assert.Equal( Coin.Player1, player.ActiveCoin );
				Assert.False( info.TaskController.End );
			}
		}

		[Theory]
		[InlineData( null )]
		[InlineData( "96,80\n16\n8\n" )]
		public void Config_WithoutFourRows_ClosesTheGame( string ini )
		{
			// The path is built from the executable folder, as FileSys.FullPath does. ReadAllText
			// needs the shipped file to be there. The finally restores its text so later tests
			// read the original.
			string file = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "data/FallBingo.ini" );
			string saved = File.ReadAllText( file );
			try
			{
				if( ini == null )
					File.Delete( file );
				else
					File.WriteAllText( file, ini );
				using( var info = new GameInfo() )
				{
					Assert.False( info.Config.IsReady );
					// Without four rows the game must shut itself down within 500 frames and leave
					// no scene behind.
					RunFrames( info, () => info.TaskController.End );
					Assert.True( info.SceneController.End );
				}
			}
			finally
			{
				File.WriteAllText( file, saved );
			}
		}

		[Fact]
		public void Drop_LandsAtTheBottom_AndTheComputerReplies()
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );

				Click( info, 10 );	// left of the cage: column 0
				// The first wait sees the player's coin reach the bottom cell. The second waits
				// for the computer's coin and the return to Select.
				RunFrames( info, () => player.Fields[0, Field.HEIGHT - 1] == Coin.Player1 );
				RunFrames( info, () => CoinCount( player.Fields ) == 2 && player.State == PlayerTask.States.Select );

				Assert.Equal( Coin.Player1, player.ActiveCoin );
				// The reply lands either on top of the player's coin or at the bottom of column 1;
				// row indexes grow downward.
				Assert.True( player.Fields[0, 4] == Coin.Player2 || player.Fields[1, 5] == Coin.Player2 );
			}
		}

		[Fact]
		public void ClickOnAColumnNotAllowed_ChangesNothing()
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );
				ClickColumn( info, 0 );
				RunFrames( info, () => CoinCount( player.Fields ) == 2 && player.State == PlayerTask.States.Select );

				// Only columns 0 and 1 hold coins at this point. As the CheckDown test shows, a
				// column with no coin in or beside it is refused, so 60 free frames must change
				// nothing.
				ClickColumn( info, 5 );
				for( int i = 0; i < 60; i++ )
					info.TaskController.CallTask( info );

				Assert.Equal( 2, CoinCount( player.Fields ) );
				Assert.Equal( PlayerTask.States.Select, player.State );
				Assert.Equal( Coin.Player1, player.ActiveCoin );
			}
		}

		[Theory]
		[InlineData( "......./......./......./......./......./111....", 3, true )]
		[InlineData( "......./......./......./...1.../...1.../...1...", 3, true )]
		[InlineData( "......./......./......./..12.../.1.2.../1..2...", 3, true )]
		[InlineData( "......./......./......./...21../...2.1./...2..1", 3, true )]
		[InlineData( "......./......./......./......./......./11.....", 2, false )]
		public void CheckWin_FindsFourInARowInEachDirection( string picture, int column, bool win )
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );
				Fill( player.Fields, picture );
				// y is the cell above the column's top coin, which is where the drop lands. For
				// the diagonal picture, column 3 holds 2s in rows 3 to 5, so BottomY is 3 and y is
				// 2. The Player1 coin at (3,2) then joins (2,3), (1,4) and (0,5).
				int y = player.Fields.BottomY( column ) - 1;

				ClickColumn( info, column );
				RunFrames( info, () => player.Fields[column, y] != Coin.None );

				Assert.Equal( Coin.Player1, player.Fields[column, y] );
				Assert.Equal( win, player.State == PlayerTask.States.Win );
				// After a win the turn stays with Player1; otherwise it passes to Player2.
				Assert.Equal( win ? Coin.Player1 : Coin.Player2, player.ActiveCoin );
			}
		}

		[Fact]
		public void FortyTwoCoinsWithoutFour_IsADraw()
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );
				// 36 coins already played: the last column is left, its coins alternate from the bottom
				Fill( player.Fields, "212211./111222./122111./112121./222122./211212." );
				// The private turn counter is set to match the 36 filled coins. If PlayerTask has
				// no field named turn, GetField returns null and SetValue throws.
				typeof( PlayerTask ).GetField( "turn", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( player, 36 );

				RunFrames( info, () =>
				{
					// The test plays column 6 on every Player1 turn and leaves the computer to
					// fill the rest of that column.
					if( player.State == PlayerTask.States.Select && player.ActiveCoin == Coin.Player1 )
						ClickColumn( info, 6 );
					return player.State == PlayerTask.States.Draw;
				} );

				Assert.Equal( 42, CoinCount( player.Fields ) );
			}
		}

		[Fact]
		public void ClickOnTheWinScreen_StartsANewGame()
		{
			using( var info = new GameInfo() )
			{
				var player = Start( info );
				Fill( player.Fields, "......./......./......./......./......./111...." );
				ClickColumn( info, 3 );
				RunFrames( info, () => player.State == PlayerTask.States.Win );

				// A click while the Win screen shows must clear the board and hand the first move
				// back to Player1.
				ClickColumn( info, 3 );
				RunFrames( info, () => CoinCount( player.Fields ) == 0 );

				Assert.Equal( PlayerTask.States.Select, player.State );
				Assert.Equal( Coin.Player1, player.ActiveCoin );
			}
		}

		[Fact]
		public void Field_BottomYAndCheckDown()
		{
			var field = new Field();
			Fill( field, "......./......./......./......./...2.../...1..." );

			// BottomY gives HEIGHT for an empty column, otherwise the row of its top coin.
			// CheckDown allows the column that holds coins and its direct neighbours, not columns
			// 1 and 6.
			Assert.Equal( Field.HEIGHT, field.BottomY( 0 ) );
			Assert.Equal( 4, field.BottomY( 3 ) );
			Assert.True( field.CheckDown( 3 ) );
			Assert.True( field.CheckDown( 2 ) );
			Assert.True( field.CheckDown( 4 ) );
			Assert.False( field.CheckDown( 1 ) );
			Assert.False( field.CheckDown( 6 ) );
		}

		[Fact]
		public void Field_DiagonalRunStoppedByTheOtherCoin_EndsOnThatCoin()
		{
			var field = new Field();
			Fill( field, ".2...2./..1.1../......./..1.1../.2...2./......." );
			Coin end;

			// The start cell (3,2) is empty and not counted. Each diagonal holds one Player1 coin
			// and then a Player2 coin, so every run is 1 and ends on Player2.
			Assert.Equal( 1, field.LDCatena( 3, 2, Coin.Player1, out end ) );
			Assert.Equal( Coin.Player2, end );
			Assert.Equal( 1, field.RDCatena( 3, 2, Coin.Player1, out end ) );
			Assert.Equal( Coin.Player2, end );
			Assert.Equal( 1, field.LUCatena( 3, 2, Coin.Player1, out end ) );
			Assert.Equal( Coin.Player2, end );
			Assert.Equal( 1, field.RUCatena( 3, 2, Coin.Player1, out end ) );
			Assert.Equal( Coin.Player2, end );
		}

		[Theory]
		[InlineData( "......./......./......./......./......./...1...", -1 )]
		[InlineData( "......./......./......./......./......./1222...", 4 )]
		public void AI1_AnswersWithAPlayableColumn( string picture, int expected )
		{
			using( var info = new GameInfo() )
			{
				var field = new Field();
				Fill( field, picture );
				var ai = new AI1();
				ai.SetFields( field );

				// A playable column is one that is not full (BottomY above 0) and that CheckDown
				// allows. An expected value of -1 accepts any such column. In the second picture,
				// column 4 is the only cell that extends the 2s at x 1 to 3.
				int column = ai.GetResult( info );

				Assert.True( field.BottomY( column ) > 0 && field.CheckDown( column ) );
				if( expected >= 0 )
					Assert.Equal( expected, column );
			}
		}
	}
}
