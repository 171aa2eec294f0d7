using System;
using System.Globalization;
using System.Net;
using Toolbox.UriTools;

namespace FmUpdater
{
	/// <summary>
	/// Asks the update server for the latest version of a product. The server answers with the
	/// version number as plain text.
	/// </summary>
	public static class AppUpdater
	{
		private const string ServerUrl = "https://update.dravoto.example/api/v1/latest";

		public static UpdateStatus CheckForUpdate(AppType appType, Version currentVersion, CultureInfo culture)
		{
			var uri = ServerUrl.AsUri()
				.AddOrReplaceParam("app", appType.ToString())
				.AddOrReplaceParam("version", currentVersion.ToString())
				.AddOrReplaceParam("culture", culture.Name)
				.Please();
			string answer;
			try
			{
				using (var client = new WebClient())
				{
					answer = client.DownloadString(uri);
				}
			}
			catch (WebException)
			{
				return UpdateStatus.Failed;
			}

			if (!Version.TryParse(answer.Trim(), out var latestVersion))
			{
				return UpdateStatus.Failed;
			}

			return latestVersion > currentVersion ? UpdateStatus.Available : UpdateStatus.NotAvailable;
		}
	}
}
