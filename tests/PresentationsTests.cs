/*
 * Covers presentation helpers that need no network: the cache folder path, change notification on
 * DispNegotiationData, and the Resources texts behind pad configuration and the rest of the UI.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ClientPresentations;
using ClientPresentations.Properties;
using Xunit;

// The stores and reports are process-wide and share their files, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    public class PresentationsTests
    {
        [Fact]
        public void GetCacheDir_GivesNullForNoName_AndAFolderUnderTheWorkFolderForAName()
        {
            // Both a null and an empty name give null.
            Assert.Null(PathManager.GetCacheDir(null));
            Assert.Null(PathManager.GetCacheDir(""));

            // A real name gives a folder that exists after the call and lies under the work
            // folder.
            string dir = PathManager.GetCacheDir("cachetest");
            Assert.True(Directory.Exists(dir));
            Assert.StartsWith(PathManager.GetWorkDirPath(), dir);
        }

        [Fact]
        public void DispNegotiationData_NotifiesOnceForAChange_AndNotForTheSameValue()
        {
            var data = new DispNegotiationData();
            var changed = new List<string>();
            data.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            data.Status = "Connecting";
            // Setting the same value again raises nothing, and neither does setting Details to "",
            // so Details already equals "" at the start.
            data.Status = "Connecting";
            data.Details = "";

            Assert.Equal(new[] { "Status" }, changed);
        }

        [Fact]
        public void PadConfigTexts_AreFoundForEveryPadValueAndWindowState()
        {
            // Every pad value from 1 to 24 maps to a non-empty text.
            for (int pad = 1; pad <= 24; pad++)
            {
                Assert.False(string.IsNullOrEmpty(new ConfigPad.ConfigData("row", pad, pad).config), "pad " + pad);
            }
            // The keys as the pad window's status bar spells them.
            foreach (string key in new[] { "PAD_CONFIG_STATE_WAIT", "PAD_CONFIG_STATE_CONFIG", "PAD_CONFIG_STATE_ALL_CONFIG" })
            {
                Assert.False(string.IsNullOrEmpty(Resources.ResourceManager.GetString(key)), key);
            }
        }

        [Fact]
        public void Resources_EveryPropertyHasItsText()
        {
            foreach (var property in typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                // Properties that are not strings, such as ResourceManager, are skipped.
                if (property.PropertyType != typeof(string)) continue;
                string text = (string)property.GetValue(null);
                // ApplicationCopyright is the one string expected to be empty; every other one
                // must have text.
                Assert.True(property.Name == "ApplicationCopyright" ? text == "" : !string.IsNullOrEmpty(text), property.Name);
            }
            Assert.Equal("接続中", Resources.Connecting);
        }

        [Fact]
        public void ConfigData_SetAndReset_ShowTheTextOfTheNewPadValue()
        {
            // The second argument is the shown pad value and the third is the one reset returns
            // to: 12 shows PAD_CONFIG_B, set(14) shows PAD_CONFIG_Y, and reset goes back to 11,
            // shown as PAD_CONFIG_A.
            var row = new ConfigPad.ConfigData("row", 12, 11);
            Assert.Equal(Resources.PAD_CONFIG_B, row.config);

            row.set(14);
            Assert.Equal(14, row.get());
            Assert.Equal(Resources.PAD_CONFIG_Y, row.config);

            row.reset();
            Assert.Equal(11, row.get());
            Assert.Equal(Resources.PAD_CONFIG_A, row.config);
        }
    }
}
