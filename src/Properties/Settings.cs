/*
 * Supplies the public constructor for the generated settings class.
 */
namespace FallBingo.Properties
{
	sealed partial class Settings
	{
		public Settings() {
		}
	}
}
