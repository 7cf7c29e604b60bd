using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace ClientPresentations
{
	// レンダリング バック バッファーのポインター。
	internal delegate IntPtr GetBackbuffer();

	/// <summary>
	/// Frame drawing callback; unlike GetBackbuffer, it takes and returns nothing.
	/// </summary>
	internal delegate void Render();

	/// <summary>
	/// The per-user store: each game's pad assignment text, kept in usersettings.xml.
	/// </summary>
	[DataContract]
	public class Settings
	{
		[DataMember(IsRequired = true)]
		private Dictionary<string, string> padConfigAssign = new Dictionary<string, string>();

		public static Settings Instance { get; private set; } = new Settings();

		public string getPadConfigAssign(string gameId)
		{
			string assign;
			return padConfigAssign.TryGetValue(gameId, out assign) ? assign : "";
		}

		public void setPadConfigAssign(string gameId, string assign)
		{
			padConfigAssign[gameId] = assign;
		}

		/// <summary>
		/// A missing or unreadable file leaves an empty store.
		/// </summary>
		public static void Load()
		{
			try
			{
				using (FileStream stream = File.OpenRead(PathManager.GetSettingFile()))
				{
					Instance = (Settings)new DataContractSerializer(typeof(Settings)).ReadObject(stream);
				}
				ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_SETTINGS_LOAD_SUCCESS);
			}
			catch (Exception)
			{
				Instance = new Settings();
				ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_SETTINGS_LOAD_FAIL);
			}
		}

		/// <summary>
		/// Writes the pad assignments, then the window, view and sound choices of Properties.Settings.
		/// </summary>
		public static void Save()
		{
			using (FileStream stream = File.Create(PathManager.GetSettingFile()))
			{
				new DataContractSerializer(typeof(Settings)).WriteObject(stream, Instance);
			}
			Properties.Settings.Default.Save();
			ReportsAccessor.ReportEndEvent((int)REPORT_KIND.REPORT_KIND_SETTINGS_SAVE);
		}
	}
}
