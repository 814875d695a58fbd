// Stand-in for Yanesdk's Yanesdk.System and Yanesdk.Ytl namespaces (tasks, scenes, files, CSV):
// only the members that FallBingo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Yanesdk.Ytl
{
	/// <summary>
	/// 結果コード: 0 が成功、それ以外は失敗
	/// </summary>
	public static class YanesdkResult
	{
		public const int NoError = 0;
	}
}

namespace Yanesdk.System
{
	using Yanesdk.Ytl;

	/// <summary>
	/// This stand-in shows every window through Windows Forms (Mono's off Windows),
	/// so the game always takes its Windows branch.
	/// </summary>
	public static class Platform
	{
		public static bool IsWindows
		{
			// Fixed at true on every operating system, including Linux or macOS under Mono, where
			// a real check of the running platform would give false.
			get { return true; }
		}
	}

	public abstract class TaskBase
	{
		/// <summary>
		/// 1フレーム分の処理。0以外を返すとタスクは取り除かれる
		/// </summary>
		public abstract int Task( object o );
	}

	/// <summary>
	/// タスクを優先度(小さい順)に呼び出す
	/// </summary>
	public class TaskController : IDisposable
	{
		readonly SortedList<int, TaskBase> tasks = new SortedList<int, TaskBase>();

		public bool End { get; private set; }

		public void AddTask( TaskBase task, int priority )
		{
			KillTask( priority );
			tasks.Add( priority, task );
		}

		public TaskBase GetTask( int priority )
		{
			TaskBase task;
			return tasks.TryGetValue( priority, out task ) ? task : null;
		}

		public void KillTask( int priority )
		{
			var task = GetTask( priority );
			tasks.Remove( priority );
			var disposable = task as IDisposable;
			if( disposable != null )
				disposable.Dispose();
		}

		public void CallTask( object o )
		{
			// 呼び出し中にタスクが足されたり消されたりしても良いように、写しを回す
			foreach( var pair in tasks.ToArray() )
			{
				if( GetTask( pair.Key ) == pair.Value && pair.Value.Task( o ) != YanesdkResult.NoError )
					KillTask( pair.Key );
			}
		}

		public void Terminate()
		{
			End = true;
		}

		public void Dispose()
		{
			foreach( var priority in tasks.Keys.ToArray() )
				KillTask( priority );
		}
	}

	public abstract class TaskFactoryBase<T>
	{
		public abstract TaskBase CreateTask( T name );
	}

	/// <summary>
	/// シーンのタスクを一つ持ち、毎フレーム呼び出す
	/// </summary>
	public class SceneController<T> : TaskBase, IDisposable
	{
		TaskBase scene;
		T nextScene;
		bool jumping;

		public TaskFactoryBase<T> TaskFactory { get; set; }

		public bool End
		{
			get { return scene == null && !jumping; }
		}

		public void JumpScene( T name )
		{
			nextScene = name;
			jumping = true;
		}

		public void ReturnScene()
		{
			Dispose();
		}

		public override int Task( object o )
		{
			if( jumping )
			{
				Dispose();
				scene = TaskFactory.CreateTask( nextScene );
				jumping = false;
			}
			if( scene != null )
				scene.Task( o );
			return YanesdkResult.NoError;
		}

		public void Dispose()
		{
			var disposable = scene as IDisposable;
			scene = null;
			if( disposable != null )
				disposable.Dispose();
		}
	}

	/// <summary>
	/// 実行ファイルのフォルダからの相対パスでファイルを読む。無ければアーカイバに聞く
	/// </summary>
	public static class FileSys
	{
		static readonly List<FileArchiverZip> archivers = new List<FileArchiverZip>();

		public static void AddArchiver( FileArchiverZip archiver )
		{
			archivers.Add( archiver );
		}

		internal static string FullPath( string file )
		{
			return Path.Combine( AppDomain.CurrentDomain.BaseDirectory, file );
		}

		/// <summary>
		/// 読めなければ null
		/// </summary>
		internal static byte[] Read( string file )
		{
			if( File.Exists( FullPath( file ) ) )
				return File.ReadAllBytes( FullPath( file ) );
			return archivers.Select( archiver => archiver.Read( file ) ).FirstOrDefault( data => data != null );
		}
	}

	/// <summary>
	/// "dir/name" を dir.zip の中の name から読む
	/// </summary>
	public class FileArchiverZip
	{
		internal byte[] Read( string file )
		{
			string zip = FileSys.FullPath( Path.GetDirectoryName( file ) + ".zip" );
			if( !File.Exists( zip ) )
				return null;
			using( var archive = new ZipArchive( File.OpenRead( zip ) ) )
			{
				var entry = archive.GetEntry( Path.GetFileName( file ) );
				if( entry == null )
					return null;
				using( var stream = entry.Open() )
				using( var memory = new MemoryStream() )
				{
					stream.CopyTo( memory );
					return memory.ToArray();
				}
			}
		}
	}

	/// <summary>
	/// カンマ区切りの行を読む(項目の前後の空白とタブは除き、空行は飛ばす)
	/// </summary>
	public class CSVReader
	{
		public List<List<string>> CsvData { get; private set; }

		public int Read( string file )
		{
			CsvData = new List<List<string>>();
			var data = FileSys.Read( file );
			if( data == null )
				return 1;
			using( var reader = new StreamReader( new MemoryStream( data ) ) )
			{
				string line;
				while( ( line = reader.ReadLine() ) != null )
				{
					if( line.Trim().Length != 0 )
						CsvData.Add( line.Split( ',' ).Select( item => item.Trim( ' ', '\t' ) ).ToList() );
				}
			}
			return YanesdkResult.NoError;
		}
	}
}
