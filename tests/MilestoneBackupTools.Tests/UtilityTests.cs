/*
 * Checks two rules of Milestone.Utility: how IniFileUtil reads and inserts keys, and that
 * StringDecode reverses StringEncode.
 */
using System.IO;
using Milestone.Utility;
using Xunit;

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// Milestone.Utility: 設定ファイルの読み書きとプロダクトキーの復号が拠る規則
    /// </summary>
    public class UtilityTests : TestBase
    {
        [Fact]
        public void IniFileUtilAddsMissingKeysToTheirOwnSection()
        {
            IniFileUtil ini = new IniFileUtil();
            ini.iniFileName = Path.Combine(Work, "test.setting");
            File.WriteAllLines(ini.iniFileName, new[] { "[A]", "KEY=1", "", "[B]", "KEY=2" });
            Assert.Equal("", ini.GetIni("A", "NONE"));
            Assert.Equal("", ini.GetIni("NONE", "KEY"));

            ini.SetIni("A", "NEW", "x=y");
            ini.SetIni("B", "KEY", "3");
            ini.SetIni("C", "KEY", "4");
            // New keys go after the last key of their section, before its blank line. Existing
            // keys are replaced in place, and a missing section is appended at the end with its
            // key.
            Assert.Equal(new[] { "[A]", "KEY=1", "NEW=x=y", "", "[B]", "KEY=3", "[C]", "KEY=4" }, File.ReadAllLines(ini.iniFileName));
            // The value contains '=', so reading it back whole shows that only the first '='
            // separates key from value.
            Assert.Equal("x=y", ini.GetIni("A", "NEW"));
        }

        [Fact]
        public void StringDecodeRestoresEncodedTextAndGivesEmptyForNoKey()
        {
            SystemUtil systemUtil = new SystemUtil();
            Assert.Equal("パスワード pw", systemUtil.StringDecode(systemUtil.StringEncode("パスワード pw")));
            Assert.Equal("", systemUtil.StringDecode("not a key!", true));
        }
    }
}
