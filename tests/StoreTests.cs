using System.IO;
using System.Linq;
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
            Settings.Save();
            Settings.Instance.setPadConfigAssign("storetest", "changed");

            Settings.Load();

            Assert.Equal("1.0,11,12", Settings.Instance.getPadConfigAssign("storetest"));
            Assert.Equal("", Settings.Instance.getPadConfigAssign("no-such-game"));
        }

        [Fact]
        public void Settings_UnreadableFile_LeavesAnEmptyStoreAndReportsTheFailure()
        {
            Settings.Instance.setPadConfigAssign("storetest", "1.0,11");
            File.WriteAllText(PathManager.GetSettingFile(), "not xml");

            Settings.Load();

            Assert.Equal("", Settings.Instance.getPadConfigAssign("storetest"));
            Assert.Equal((int)REPORT_KIND.REPORT_KIND_SETTINGS_LOAD_FAIL, ReportsAccessor.pending.Last().Kind);
        }

        [Fact]
        public void Reports_EventsNoticesAndFigures_ComeBackAfterSaveAndLoad()
        {
            ReportsAccessor.ReportEndEvent(ReportsAccessor.REPORT_NATIVE_OFFSET + 3);
            ReportsAccessor.ReportErrorNotice("decoder failed");
            ReportsAccessor.ReportErrorNotice(null);
            ReportsAccessor.ReportVideoInfo(300, 0.25);
            ReportsAccessor.ReportSoundInfo(200, 0.5);
            Reports.Save();

            Assert.True(Reports.Load());

            Assert.Contains(Reports.Current.Records, r => r.Kind == 1003);
            Assert.Contains(Reports.Current.Records, r => r.Notice == "decoder failed");
            Assert.Equal(300, Reports.Current.Video.FrameCount);
            Assert.Equal(0.5, Reports.Current.Sound.ErrorRate);
        }

        [Fact]
        public void Reports_LoadOfAMissingFile_GivesFalseAndAnEmptyStore()
        {
            File.Delete(PathManager.GetReportFile());

            Assert.False(Reports.Load());
            Assert.Empty(Reports.Current.Records);
        }
    }
}
