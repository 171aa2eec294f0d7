namespace Toggling
{
	/// <summary>
	/// A switch of the application's configuration, on or off for the whole run.
	/// </summary>
	public abstract class ConfigToggle
	{
		protected ConfigToggle(bool isEnabled)
		{
			IsEnabled = isEnabled;
		}

		public bool IsEnabled { get; }
	}
}
