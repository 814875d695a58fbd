// Stand-in for Yanesdk's Yanesdk.Math, Yanesdk.Timer and Yanesdk.Sound namespaces.
// There is no sound device here: Sound reads its file and plays silently.
using System;
using System.Diagnostics;
using System.Threading;

using Yanesdk.System;
using Yanesdk.Ytl;

namespace Yanesdk.Math
{
	public class Rand
	{
		Random random = new Random();

		/// <summary>
		/// 時計から種を決める
		/// </summary>
		public void Randomize()
		{
			random = new Random( Environment.TickCount );
		}

		/// <summary>
		/// 0 から n-1 までの乱数
		/// </summary>
		public int GetRand( int n )
		{
			return random.Next( n );
		}
	}
}

namespace Yanesdk.Timer
{
	public class FixTimer
	{
		int time;

		public void Update()
		{
			time = Environment.TickCount;
		}
	}

	public class FpsTimer
	{
		readonly Stopwatch clock = Stopwatch.StartNew();
		double nextFrame;

		public int Fps { get; set; }

		/// <summary>
		/// 1フレーム以上遅れているか
		/// </summary>
		public bool ToBeSkip { get; private set; }

		/// <summary>
		/// 次のフレームの時刻になったか
		/// </summary>
		public bool ToBeRendered
		{
			get
			{
				if( clock.Elapsed.TotalMilliseconds < nextFrame )
					return false;
				NextFrame();
				return true;
			}
		}

		public void WaitFrame()
		{
			double wait = nextFrame - clock.Elapsed.TotalMilliseconds;
			if( wait > 0 )
				Thread.Sleep( (int)wait );
			NextFrame();
		}

		void NextFrame()
		{
			double frame = 1000.0 / Fps, now = clock.Elapsed.TotalMilliseconds;
			ToBeSkip = now > nextFrame + frame;
			// 10フレーム以上遅れたら追いつくのを諦める
			nextFrame = now > nextFrame + frame * 10 ? now : nextFrame + frame;
		}
	}
}

namespace Yanesdk.Sound
{
	public class Sound : IDisposable
	{
		byte[] data;

		public int Loop { get; set; }

		public float Volume { get; set; }

		public int Load( string file )
		{
			data = FileSys.Read( file );
			return data == null ? 1 : YanesdkResult.NoError;
		}

		public int Play()
		{
			return data == null ? 1 : YanesdkResult.NoError;
		}

		public void Dispose()
		{
			data = null;
		}
	}
}
