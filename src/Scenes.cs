/*
 * Scene identifiers: the game scene and an end scene.
 */
namespace FallBingo
{
	/// <summary>
	/// シーンの名前を定義
	/// </summary>
	enum Scenes
	{
		Game,

		/// <summary>
		/// 終わったしシーン
		/// </summary>
		End
	}
}
