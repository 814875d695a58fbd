// Stand-in for Yanesdk's Yanesdk.Draw namespace: draws with System.Drawing into a back buffer
// in place of OpenGL, and copies it into the window. The SDL classes serve the branch that this
// stand-in never takes (Platform.IsWindows is true): the members called, nothing more.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Yanesdk.System;
using Yanesdk.Ytl;

namespace Yanesdk.Draw
{
	public class GlTexture : IDisposable
	{
		internal Bitmap Image { get; private set; }

		public int Load( string file )
		{
			var data = FileSys.Read( file );
			if( data == null )
				return 1;
			using( var stream = new MemoryStream( data ) )
			using( var image = global::System.Drawing.Image.FromStream( stream ) )
				Image = new Bitmap( image );
			return YanesdkResult.NoError;
		}

		public void Dispose()
		{
			if( Image != null )
				Image.Dispose();
			Image = null;
		}
	}

	/// <summary>
	/// 一行に一つ画像ファイル名を書いた定義ファイルから、i行目をi番のテクスチャとして読む
	/// </summary>
	public class TextureLoader
	{
		readonly List<GlTexture> textures = new List<GlTexture>();

		public int LoadDefFile( string file )
		{
			var reader = new CSVReader();
			int result = reader.Read( file );
			foreach( var row in reader.CsvData )
			{
				var texture = new GlTexture();
				texture.Load( row[0] );
				textures.Add( texture );
			}
			return result;
		}

		public GlTexture GetTexture( int i )
		{
			return i < textures.Count ? textures[i] : null;
		}
	}

	/// <summary>
	/// ウィンドウのクライアント領域の大きさの裏画面
	/// </summary>
	public class Screen2DGl
	{
		readonly Control control;
		Bitmap frame;
		Graphics graphics;

		internal Screen2DGl( Control control )
		{
			this.control = control;
			UpdateView( control.ClientSize.Width, control.ClientSize.Height );
		}

		public void Select()
		{
			graphics.Clear( Color.Black );
		}

		public void Blt( GlTexture texture, int x, int y )
		{
			if( texture != null && texture.Image != null )
				graphics.DrawImage( texture.Image, x, y, texture.Image.Width, texture.Image.Height );
		}

		public void BlendSrcAlpha()
		{
			graphics.CompositingMode = CompositingMode.SourceOver;
		}

		public void BlendDisable()
		{
			graphics.CompositingMode = CompositingMode.SourceCopy;
		}

		public void Update()
		{
			using( var window = control.CreateGraphics() )
				window.DrawImage( frame, 0, 0, frame.Width, frame.Height );
		}

		public void UpdateView( int width, int height )
		{
			Dispose();
			frame = new Bitmap( global::System.Math.Max( width, 1 ), global::System.Math.Max( height, 1 ) );
			graphics = Graphics.FromImage( frame );
			BlendDisable();
		}

		internal void Dispose()
		{
			if( graphics != null )
				graphics.Dispose();
			if( frame != null )
				frame.Dispose();
		}
	}

	public class Win32Window : IDisposable
	{
		public Win32Window( IntPtr handle )
		{
			Screen = new Screen2DGl( Control.FromHandle( handle ) );
		}

		public Screen2DGl Screen { get; private set; }

		public void Dispose()
		{
			Screen.Dispose();
		}
	}

	public class SDLWindow2DGl : IDisposable
	{
		public Screen2DGl Screen
		{
			// The getter always gives null in this stub, whereas Yanesdk's SDL window gives the
			// screen it draws on.
			get { return null; }
		}

		/// <summary>
		/// The body is empty in this stub, so the caption is ignored, whereas Yanesdk's SDL window
		/// sets it as the window title.
		/// </summary>
		public void SetCaption( string caption )
		{
		}

		/// <summary>
		/// SDL はこの代役に無いので、常に失敗する
		/// </summary>
		public int SetVideoMode( int width, int height, int bpp )
		{
			return 1;
		}

		public void Dispose()
		{
		}
	}

	public static class SDLFrame
	{
		/// <summary>
		/// SDL はこの代役に無いので、常に失敗する(ループを抜ける)
		/// </summary>
		public static int PollEvent()
		{
			return 1;
		}

		public static void Quit()
		{
		}
	}
}

namespace Yanesdk.Draw.C
{
	/// <summary>
	/// The game imports this namespace; nothing of it is called.
	/// </summary>
	static class Namespace
	{
	}
}
