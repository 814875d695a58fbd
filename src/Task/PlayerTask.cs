/*
 * Runs one game on the Field as a state machine, ticked once per frame. In Select, the mouse
 * player picks a column on even turns and the AI returns one on odd turns. Fall moves the coin
 * down by speed pixels per tick until it meets the stack, then stores it and calls CheckWin.
 * CheckWin moves to Win, to Draw, or back to Select with the other coin. Win and Draw wait for a
 * left click, then Init clears the board for a new game.
 */
using System;
using System.Drawing;

using Yanesdk.Draw;
using Yanesdk.System;
using Yanesdk.Ytl;
using FallBingo.Task.AI;
using Yanesdk.Input;
namespace FallBingo.Task
{
	class PlayerTask : TaskBase
	{
		AbsAI ai;

		/// <summary>
		/// Shared with the AI through SetFields, so Clear in Init also resets the AI's view of the
		/// board.
		/// </summary>
		Field fields = new Field();//二次元配列
		States state;
		Coin active;
		Point activePos = new Point();

		int speed;//落下速度
		int nowX;
		/// <summary>
		/// Lets the first move of a game drop into any column, since CheckDown rejects every column
		/// of an empty board.
		/// </summary>
		bool firstFlag;

		/// <summary>
		/// Counts completed moves; even turns belong to the mouse player, odd turns to the AI.
		/// </summary>
		int turn;

		public override int	Task( object o )
		{
			var	info	= (GameInfo)o;

			switch( state )
			{
				case States.Select:
					//選択状態
					Select(info);
				break;

				case States.Fall:
					//落下状態
					Fall(info);
				break;

				case States.Win:
					//勝ち
					Win(info);
					break;

				case States.Draw:
					Win(info);
					break;
				case States.GameOver:
					break;

			}
			return	YanesdkResult.NoError;
		}

		/// <summary>
		/// 選択状態
		/// </summary>
		void Select(GameInfo info)
		{
			if(turn%2 == 0)
			{
				//プレイヤー操作
				activePos.X = GetMouseX(info);

				if(info.MouseInput.IsPush(MouseInput.Button.Left))
				{
					// Cells are 64 pixels wide; example: cage at x 100 and mouse at 300 give 200 /
					// 64 = 3, and positions outside the cage clamp to 0 or 6.
					int nowX = Math.Max(0, Math.Min(Field.WIDTH - 1, (activePos.X - info.Config.CagePos.X) / 64));
					int y = fields.BottomY(nowX);
					// y > 0 means the column still has a free row.
					if((y>0 && fields.CheckDown(nowX)) || firstFlag)
					{
						this.nowX = nowX;
						SetState(info,States.Fall);
						firstFlag = false;
					}
				}
			}
			else
			{
				nowX = ai.GetResult(info);
				activePos.X = info.Config.CagePos.X + nowX * 64;
				SetState(info,States.Fall);
			}
		}

		/// <summary>
		/// 落下中状態
		/// </summary>
		void Fall(GameInfo info)
		{
			this.activePos.Y += speed;
			int bottomY = fields.BottomY(this.nowX);
			// Lands when the coin's bottom edge reaches the top of the stack; example: cage y 100
			// on an empty column (bottomY 6) lands once activePos.Y reaches 420, storing the coin
			// at row 5.
			if(activePos.Y + 64 >= info.Config.CagePos.Y + 64 * bottomY)
			{
				fields[nowX, bottomY - 1] = active;
				CheckWin(info);
			}
		}

		/// <summary>
		/// 勝ち負け状態(左クリックで初期位置に戻る)
		/// </summary>
		void Win(GameInfo info)
		{
			if(info.MouseInput.IsPush(MouseInput.Button.Left))
			{
				Init(info);
			}
		}

		/// <summary>
		/// 勝ち負けチェック
		/// </summary>
		void CheckWin(GameInfo info)
		{
			int pY = fields.BottomY(nowX);
			int count = 0;

			// Counts exclude the new coin, so 3 or more neighbours in one line means four in a
			// row; the vertical check looks only downward because the new coin is the top one.
			count += fields.LCatena(nowX,pY,active);
			count += fields.RCatena(nowX,pY,active);
			if(count <= 2)
			{
				count = 0;
				count += fields.LDCatena(nowX,pY,active);
				count += fields.RUCatena(nowX,pY,active);
				if(count <= 2)
				{
					count = 0;
					count += fields.LUCatena(nowX,pY,active);
					count += fields.RDCatena(nowX,pY,active);
					if(count <= 2)
					{
						count = fields.DCatena(nowX,pY,active);
						if(count <= 2)
						{
							//続行
							++turn;
							// 42 moves fill all 7 by 6 cells.
							if(turn >= 42)
							{
								//draw
								SetState(info, States.Draw);
								Console.WriteLine("引き分け");
								return;
							}
							ChangeActive();
							SetState(info,States.Select);
							return;
						}
					}
				}
			}
			SetState(info, States.Win);
			Console.WriteLine("終了");
		}

		/// <summary>
		/// マウスのX座標を取得する
		/// </summary>
		int GetMouseX(GameInfo info)
		{
			int x,y;
			info.MouseInput.GetPos(out x,out y);
			return x;
		}
		/// <summary>
		/// 操作コマ変更
		/// </summary>
		void ChangeActive()
		{
			if(this.active == Coin.Player1)
				this.active = Coin.Player2;
			else
				this.active = Coin.Player1;

			this.nowX = 0;
		}
		/// <summary>
		/// ステート変更
		/// </summary>
		void SetState(GameInfo info,States state)
		{
			this.state = state;
			switch(this.state)
			{
				case States.Select:
					// Select puts the coin back at the select line above the cage.
					activePos.X = GetMouseX(info); 
					activePos.Y = info.Config.SelectLine;
					break;

				case States.Fall:
					break;

				case States.Win:
					break;

				case States.GameOver:
					break;

			}
		}

		/// <summary>
		/// 現在のステート
		/// </summary>
		public States State
		{
			get
			{
				return this.state;
			}
		}
		/// <summary>
		/// フィールド
		/// </summary>
		public Field Fields
		{
			get
			{
				return this.fields;
			}
		}
		/// <summary>
		/// 現在操作ユニット
		/// </summary>
		public Coin ActiveCoin
		{
			get
			{
				return this.active;
			}
		}

		public Point ActivePos
		{
			get
			{
				return this.activePos;
			}
		}

		public enum States
		{

			Select,
			Fall,
			Win,
			Draw,

			GameOver
		}

		public PlayerTask(GameInfo info)
		{
			Init(info);
		}

		void Init(GameInfo info)
		{
			this.fields.Clear();

			// The AI is created once and keeps the same Field across games.
			if(this.ai == null)
			{
				this.ai = new AI1();
				this.ai.SetFields(this.fields);
			}

			this.state = States.Select;
			this.active = Coin.Player1;
			this.speed = info.Config.Speed;

			SetState(info, States.Select);

			this.nowX = 0;
			this.firstFlag = true;
			this.turn = 0;
		}
	}
}
