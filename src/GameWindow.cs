/*
 * Hosts the game on Windows: a 1 ms WinForms timer runs the task controller whenever the FPS timer
 * says a frame is due, and closes the form once the controller has ended.
 */
using System;
using System.Windows.Forms;

using Yanesdk.Draw;

namespace FallBingo
{
	class	GameWindow : Form
	{
		bool			timerLock;
		Win32Window		window;
		GameInfo		info;


		System.ComponentModel.IContainer	components;
		System.Windows.Forms.Timer		timer1;

		public	GameWindow( int width, int height, GameInfo info )
		{
			InitializeComponent();

			ClientSize	= new System.Drawing.Size( width, height );

			this.info	= info;
			window		= new Win32Window( Handle );

			timer1.Enabled	= true;
		}




		private void	GameWindow_FormClosed( object sender, FormClosedEventArgs e )
		{
			timer1.Enabled	= false;
			window.Dispose();
		}

		protected override void	OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged(e);
			// window is still null while InitializeComponent and the constructor set ClientSize,
			// because it is created afterwards.
			if( window != null )
				window.Screen.UpdateView( ClientSize.Width, ClientSize.Height );
		}

		/// <summary>
		/// Left empty so the form does not paint over the area the GL screen draws on.
		/// </summary>
		protected override void	OnPaintBackground( System.Windows.Forms.PaintEventArgs e )
		{
		}


		public Screen2DGl	Screen
		{
			get
			{
				return window.Screen;
			}
		}


		protected override void	Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();

			base.Dispose( disposing );
		}

		void	InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 1;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// GameWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "GameWindow";
			this.Text = "LazyAttribute";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GameWindow_FormClosed);
			this.ResumeLayout(false);

		} // void	InitializeComponent()

		void timer1_Tick( object sender, EventArgs e )
		{
			// Skips a tick that arrives while a frame is still running; finally releases the lock
			// even if a task throws.
			if( timerLock )
				return;
			timerLock = true;
			try
			{
				if( info.FpsTimer.ToBeRendered )
				{
					if( info.TaskController.End )
						Close();
					else
						info.TaskController.CallTask( info );
				}
			}
			finally
			{
				timerLock	= false;
			}
		}
	}
}
