// Stand-in for Yanesdk's Yanesdk.Input namespace: the keyboard through the application's key
// messages, the mouse through the control's mouse events.
using System;
using System.Windows.Forms;

namespace Yanesdk.Input
{
	/// <summary>
	/// キー入力。キー0 は Escape
	/// </summary>
	public class Key1 : IMessageFilter, IDisposable
	{
		const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101;

		bool down, pushed, push;

		public Key1()
		{
			Application.AddMessageFilter( this );
		}

		public bool PreFilterMessage( ref Message m )
		{
			if( ( m.Msg == WM_KEYDOWN || m.Msg == WM_KEYUP ) && (Keys)(int)m.WParam == Keys.Escape )
			{
				pushed |= m.Msg == WM_KEYDOWN && !down;
				down = m.Msg == WM_KEYDOWN;
			}
			return false;
		}

		/// <summary>
		/// 1フレームに一度呼ぶ
		/// </summary>
		public void Update()
		{
			push = pushed;
			pushed = false;
		}

		/// <summary>
		/// 前のフレームからの間に押されたか
		/// </summary>
		public bool IsPush( int key )
		{
			return key == 0 && push;
		}

		public void Dispose()
		{
			Application.RemoveMessageFilter( this );
		}
	}

	public class MouseInput : IDisposable
	{
		public enum Button
		{
			Left
		}

		readonly Control control;
		int x, y;
		bool pushed, push;

		public MouseInput( Control control, bool hook )
		{
			this.control = control;
			if( hook )
			{
				control.MouseMove += OnMouseMove;
				control.MouseDown += OnMouseDown;
			}
		}

		void OnMouseMove( object sender, MouseEventArgs e )
		{
			x = e.X;
			y = e.Y;
		}

		void OnMouseDown( object sender, MouseEventArgs e )
		{
			OnMouseMove( sender, e );
			pushed |= e.Button == MouseButtons.Left;
		}

		/// <summary>
		/// クライアント領域の座標
		/// </summary>
		public void GetPos( out int x, out int y )
		{
			x = this.x;
			y = this.y;
		}

		/// <summary>
		/// 前のフレームからの間に押されたか
		/// </summary>
		public bool IsPush( Button button )
		{
			return push;
		}

		/// <summary>
		/// 1フレームに一度呼ぶ
		/// </summary>
		public void Update()
		{
			push = pushed;
			pushed = false;
		}

		public void Dispose()
		{
			control.MouseMove -= OnMouseMove;
			control.MouseDown -= OnMouseDown;
		}
	}
}
