/*
 * Round-trips the process-wide Settings and Reports stores through their files using Module1's
 * save and load entry points. It also checks how each store behaves when its file is unreadable or
 * missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClientPresentations;
using Xunit;

namespace Client.Tests
{
    public class StoreTests
    {
        [Fact]
        public void PadAssignment_SurvivesSaveAndLoad()
        {
            Settings.Instance.setPadConfigAssign("storetest", "1.0,11,12");
            Module1.SaveSettings();
            // This change after saving must be undone by LoadSettings, which shows the value came
            // back from the file.
            Settings.Instance.setPadConfigAssign("storetest", "changed");

            Module1.LoadSettings();

            Assert.Equal("1.0,11,12", Settings.Instance.getPadConfigAssign("storetest"));
            // A game with no assignment reads as "", not null.
            Assert.Equal("", Settings.Instance.getPadConfigAssign("no-such-game"));
        }

        [Fact]
        public void Settings_UnreadableFile_LeavesAnEmptyStoreAndReportsTheFailure()
        {
            Settings.Instance.setPadConfigAssign("storetest", "1.0,11");
            // Overwriting the settings file with non-XML makes Load fail; the store is left empty
            // and a SETTINGS_LOAD_FAIL report is the last one queued in pending.
            File.WriteAllText(PathManager.GetSettingFile(), "not xml");

            Settings.Load();

            Assert.Equal("", Settings.Instance.getPadConfigAssign("storetest"));
            Assert.Equal((int)REPORT_KIND.REPORT_KIND_SETTINGS_LOAD_FAIL, ReportsAccessor.pending.Last().Kind);
        }

        [Fact]
        public unsafe void Reports_EventsNoticesAndFigures_ComeBackAfterSaveAndLoad()
        {
            Module1.ReportEndEvent(3);
            IntPtr notice = Marshal.StringToHGlobalAnsi("decoder failed");
            Module1.ReportErrorNotice((sbyte*)notice);
            // The text is freed right after the call yet read back below, so the report must keep
            // its own copy.
            Marshal.FreeHGlobal(notice);
            // A null notice is accepted without throwing.
            Module1.ReportErrorNotice(null);
            Module1.ReportVideoInfo(300, 0.25);
            Module1.ReportSoundInfo(200, 0.5);
            Module1.SaveReports();

            Module1.LoadReports();

            Assert.True(Module1.IsReportsLoaded());

            // End event 3 comes back as a record of kind 1003.
            Assert.Contains(Reports.Current.Records, r => r.Kind == 1003);
            Assert.Contains(Reports.Current.Records, r => r.Notice == "decoder failed");
            Assert.Equal(300, Reports.Current.Video.FrameCount);
            Assert.Equal(0.5, Reports.Current.Sound.ErrorRate);
        }

        [Fact]
        public void Reports_LoadOfAMissingFile_GivesFalseAndAnEmptyStore()
        {
            // With the file gone, Load returns false and the store holds no records.
            File.Delete(PathManager.GetReportFile());

            Assert.False(Reports.Load());
            Assert.Empty(Reports.Current.Records);
        }
    }
}
