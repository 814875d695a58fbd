/*
 * Base for computer players: holds the shared Field and returns a column.
 */
namespace FallBingo.Task.AI
{
	abstract class AbsAI
	{
		protected Field fields;

		public abstract int GetResult(GameInfo info);

		public void SetFields(Field _fields)
		{
			fields = _fields;
		}
	}
}
