/*
 * Creates the task for a scene: GameScene for Scenes.Game, null for any other.
 */
using Yanesdk.System;

namespace FallBingo
{
	/// <summary>
	/// シーン名からシーンのタスクを生成する
	/// </summary>
	class	MySceneFactory : TaskFactoryBase<Scenes>
	{
		public override TaskBase	CreateTask( Scenes name )
		{
			if( name == Scenes.Game )
				return new GameScene();

			return null;
		}
	}
}
