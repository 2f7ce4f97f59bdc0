/*
 * Checks the INI helper by writing values to a fresh temporary file and reading them back. Because
 * ini is the shared singleton instance, the constructor repoints its FileName for each test and
 * Dispose deletes that file afterwards, so each test starts from its own empty file. The tests
 * cover round trips for strings, ints, doubles and raw values, defaults for absent keys and
 * sections, and deleting one section or all of them.
 */
using System;
using System.IO;
using Xunit;

namespace TestC2b.Tests
{
    /// <summary>
    ///     INI 设置经 INIFileHelper.Instance 读写一个临时文件
    /// </summary>
    public class INIFileHelperTests : IDisposable
    {
        private readonly INIFileHelper ini = INIFileHelper.Instance;

        public INIFileHelperTests()
        {
            ini.FileName = Path.GetTempFileName();
        }

        public void Dispose()
        {
            File.Delete(ini.FileName);
        }

        [Fact]
        public void ReadsBackWhatWasWritten()
        {
            ini.WriteString("广告", "Title", "标题 one");
            ini.WriteInt("广告", "Interval", 30);
            ini.WriteDouble("Window", "Opacity", 0.75);
            ini.IniWriteValue("Window", "Url", "http://127.0.0.1/ad");

            Assert.Equal("标题 one", ini.ReadString("广告", "Title", ""));
            Assert.Equal(30, ini.ReadInt("广告", "Interval", 0));
            Assert.Equal(0.75, ini.ReadDouble("Window", "Opacity", 0));
            Assert.Equal("http://127.0.0.1/ad", ini.IniReadValue("Window", "Url"));
        }

        [Fact]
        public void AbsentKeysGiveDefaultsAndIntReadsLeadingDigits()
        {
            ini.WriteString("s", "n", "12abc");

            // The stored text 12abc is expected to read as 12, keeping the leading digits rather
            // than falling back to the default 0.
            Assert.Equal(12, ini.ReadInt("s", "n", 0));
            Assert.Equal(7, ini.ReadInt("s", "absent", 7));
            Assert.Equal("def", ini.ReadString("absent", "n", "def"));
        }

        [Fact]
        public void DeleteSectionRemovesOneAndDeleteAllSectionRemovesEvery()
        {
            ini.WriteString("a", "k", "1");
            ini.WriteString("b", "k", "2");
            ini.WriteString("c", "k", "3");

            ini.DeleteSection("a");
            Assert.Equal("none", ini.ReadString("a", "k", "none"));
            Assert.Equal("2", ini.ReadString("b", "k", "none"));

            ini.DeleteAllSection();
            // After every section is deleted, no section header bracket may remain anywhere in the
            // file.
            Assert.DoesNotContain("[", File.ReadAllText(ini.FileName));
        }
    }
}
