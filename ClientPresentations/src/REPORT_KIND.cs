using ClientPresentations.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Collections.Concurrent;
using System.Runtime.Serialization.Json;

namespace ClientPresentations
{
	// 報告の種別を表します
	internal enum REPORT_KIND
	{
		// 未指定
		REPORT_KIND_NONE = -1,
		// 設定の読み込みに成功
		REPORT_KIND_SETTINGS_LOAD_SUCCESS = 0,
		// 設定の読み込みに失敗
		REPORT_KIND_SETTINGS_LOAD_FAIL = 1,
		// 設定の保存
		REPORT_KIND_SETTINGS_SAVE = 2,
		// エラーダイアログのボタン
		REPORT_KIND_ERROR_BUTTON_CLICK = 3,
		// ネゴシエーションダイアログのボタン
		REPORT_KIND_NEGOTIATION_BUTTON_CLICK = 4,
		// ヘルプダイアログのリンク
		REPORT_KIND_HELP_LINK_CLICK = 5,
		// ヘルプダイアログのボタン
		REPORT_KIND_HELP_BUTTON_CLICK = 6,
		// 表示のクオリティ
		REPORT_KIND_VIEW_QUALITY_MENU_SELECT = 7,
		// 表示のクオリティ
		REPORT_KIND_VIEW_QUALITY_MENU_SELECT_DUMMY1 = 8,
		// 表示のクオリティ
		REPORT_KIND_VIEW_QUALITY_MENU_SELECT_DUMMY2 = 9,
		// 表示のクオリティ
		REPORT_KIND_VIEW_QUALITY_MENU_SELECT_DUMMY3 = 10,
		// 表示の拡大
		REPORT_KIND_VIEW_SCALE_MENU_SELECT = 11,
		// 表示の拡大
		REPORT_KIND_VIEW_SCALE_MENU_SELECT_DUMMY1 = 12,
		// 表示の拡大
		REPORT_KIND_VIEW_SCALE_MENU_SELECT_DUMMY2 = 13,
		// 表示の拡大
		REPORT_KIND_VIEW_SCALE_MENU_SELECT_DUMMY3 = 14,
		// 表示のフルスクリーンオフ
		REPORT_KIND_FULLSCREEN_OFF = 15,
		// 表示のフルスクリーンオン
		REPORT_KIND_FULLSCREEN_ON = 16,
		// デコーダ
		REPORT_KIND_VIDEO_DECODER_MENU_SELECT = 17,
		// デコーダ
		REPORT_KIND_VIDEO_DECODER_MENU_SELECT_DUMMY1 = 18,
		// デコーダ
		REPORT_KIND_VIDEO_DECODER_MENU_SELECT_DUMMY2 = 19,
		// 音のクオリティ
		REPORT_KIND_SOUND_QUALITY_MENU_SELECT = 20,
		// 音のクオリティ
		REPORT_KIND_SOUND_QUALITY_MENU_SELECT_DUMMY1 = 21,
		// 音のクオリティ
		REPORT_KIND_SOUND_QUALITY_MENU_SELECT_DUMMY2 = 22,
		// 音のクオリティ
		REPORT_KIND_SOUND_QUALITY_MENU_SELECT_DUMMY3 = 23,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT = 24,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY1 = 25,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY2 = 26,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY3 = 27,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY4 = 28,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY5 = 29,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY6 = 30,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY7 = 31,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY8 = 32,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY9 = 33,
		// 音の音量
		REPORT_KIND_SOUND_VOLUME_MENU_SELECT_DUMMY10 = 34,
		// ヘルプメニュー
		REPORT_KIND_HELP_CLICK = 35,
		// 設定
		REPORT_KIND_PAD_CONFIG_CLICK = 36,
		// エラーダイアログが開いた
		REPORT_KIND_ERROR_OPEN = 37,
		// エラーダイアログが閉じた
		REPORT_KIND_ERROR_CLOSE = 38,
		// 切断ダイアログが開いた
		REPORT_KIND_CONNECTION_DOWN_OPEN = 39,
		// 切断ダイアログが閉じた
		REPORT_KIND_CONNECTION_DOWN_CLOSE = 40,
		// ネゴシエーションダイアログが開いた
		REPORT_KIND_ATTENTION_OPEN = 41,
		// ネゴシエーションダイアログが閉じた
		REPORT_KIND_ATTENTION_CLOSE = 42,
		// ネットワークチェックダイアログが開いた
		REPORT_KIND_NETWORK_CHECK_OPEN = 43,
		// ネットワークチェックダイアログが閉じた
		REPORT_KIND_NETWORK_CHECK_CLOSE = 44,
		// ヘルプダイアログが開いた
		REPORT_KIND_HELP_OPEN = 45,
		// ヘルプダイアログが閉じた
		REPORT_KIND_HELP_CLOSE = 46,
		// フルスクリーンに変更
		REPORT_KIND_SET_FULLSCREEN = 47,
		// ウインドウモードに変更
		REPORT_KIND_SET_WINDOW = 48,
		//ショップ
		REPORT_KIND_BUY_COIN_CLICK
	}

	/// <summary>
	/// One reported event, or an error notice (kind REPORT_KIND_NONE), with its time.
	/// </summary>
	[DataContract]
	public class ReportRecord
	{
		[DataMember]
		public DateTime Time { get; set; }
		[DataMember]
		public int Kind { get; set; }
		[DataMember]
		public string Notice { get; set; }
	}

	/// <summary>
	/// The latest frame count and error rate of the video or of the sound.
	/// </summary>
	[DataContract]
	public class ReportFigures
	{
		[DataMember]
		public int FrameCount { get; set; }
		[DataMember]
		public double ErrorRate { get; set; }
	}

	/// <summary>
	/// Called from the UI and from native threads alike. Records wait in a concurrent queue, and
	/// the figures in single references, until Reports.Save takes them.
	/// </summary>
	public static class ReportsAccessor
	{
		// Native event ids are shifted above every REPORT_KIND value.
		public const int REPORT_NATIVE_OFFSET = 1000;

		internal static ConcurrentQueue<ReportRecord> pending = new ConcurrentQueue<ReportRecord>();
		internal static ReportFigures video;
		internal static ReportFigures sound;

		public static void ReportEndEvent(int kind)
		{
			pending.Enqueue(new ReportRecord { Time = DateTime.Now, Kind = kind });
		}

		public static void ReportErrorNotice(string notice)
		{
			pending.Enqueue(new ReportRecord { Time = DateTime.Now, Kind = (int)REPORT_KIND.REPORT_KIND_NONE, Notice = notice });
		}

		public static void ReportVideoInfo(int frameCount, double errorRate)
		{
			video = new ReportFigures { FrameCount = frameCount, ErrorRate = errorRate };
		}

		public static void ReportSoundInfo(int frameCount, double errorRate)
		{
			sound = new ReportFigures { FrameCount = frameCount, ErrorRate = errorRate };
		}
	}

	/// <summary>
	/// The reports of this and earlier runs, kept in userreports.xml.
	/// </summary>
	[DataContract]
	public class Reports
	{
		[DataMember(IsRequired = true)]
		public List<ReportRecord> Records { get; set; } = new List<ReportRecord>();
		[DataMember]
		public ReportFigures Video { get; set; }
		[DataMember]
		public ReportFigures Sound { get; set; }

		private static readonly object fileLock = new object();
		internal static Reports Current = new Reports();

		/// <summary>
		/// Takes the file's reports in place of the ones held; records still waiting for Save stay.
		/// A missing or unreadable file gives false and an empty store.
		/// </summary>
		public static bool Load()
		{
			lock (fileLock)
			{
				try
				{
					using (FileStream stream = File.OpenRead(PathManager.GetReportFile()))
					{
						Current = (Reports)new DataContractSerializer(typeof(Reports)).ReadObject(stream);
					}
					return true;
				}
				catch (Exception)
				{
					Current = new Reports();
					return false;
				}
			}
		}

		/// <summary>
		/// Adds the waiting records and the latest figures to the store and writes it all back.
		/// </summary>
		public static void Save()
		{
			lock (fileLock)
			{
				ReportRecord record;
				while (ReportsAccessor.pending.TryDequeue(out record))
				{
					Current.Records.Add(record);
				}
				Current.Video = Interlocked.Exchange(ref ReportsAccessor.video, null) ?? Current.Video;
				Current.Sound = Interlocked.Exchange(ref ReportsAccessor.sound, null) ?? Current.Sound;
				using (FileStream stream = File.Create(PathManager.GetReportFile()))
				{
					new DataContractSerializer(typeof(Reports)).WriteObject(stream, Current);
				}
			}
		}
	}
}
