/*
 * Runs the AssConvertText program end to end on an ASS file and on a GB2312-encoded SRT file, each
 * in its own temporary directory, and compares the UTF-8 text file it writes with exact expected
 * strings, line breaks included.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace AssConvertText.Tests {
    // 当前目录是进程共享的, 所以测试都在这一个类中
    public class ProgramTests {
        // 在新的临时目录中写入字幕文件, 运行程序, 读取同名txt
        static string Run(string name, byte[] bytes) {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllBytes(dir + "/" + name, bytes);
            // No arguments are passed, so the working directory is the only thing pointing the
            // program at the file.
            Directory.SetCurrentDirectory(dir);
            // The empty string array fills the entry point's single args parameter.
            Assembly.Load("AssConvertText").EntryPoint.Invoke(null, new object[] { new string[0] });
            return File.ReadAllText(dir + "/" + Path.GetFileNameWithoutExtension(name) + ".txt", Encoding.UTF8);
        }

        [Fact]
        public void AssKeepsOnlyDialogueText() {
            string ass = "[Script Info]\nTitle: Test\nScriptType: v4.00+\n\n"
                + "[V4+ Styles]\nFormat: Name, Fontname, Fontsize\nStyle: Default,Arial,20\n\n"
                + "[Events]\nFormat: Layer, Start, End, Style, Name, MarginL, MarginR, MarginV, Effect, Text\n"
                + "Dialogue: 0,0:00:01.00,0:00:02.00,Default,,0,0,0,,Hello\\Nworld\n"
                + "Dialogue: 0,0:00:03.00,0:00:04.00,Default,,0,0,0,,{\\an8}上面\\N{\\fs12}Below\n";
            Assert.Equal("Hello\n\rworld\n\n\r上面\n\r\n\rBelow\n\n", Run("a.ass", Encoding.UTF8.GetBytes(ass)));
        }

        [Fact]
        public void SrtFromGb2312KeepsOnlyText() {
            string srt = "1\r\n00:00:01,000 --> 00:00:02,000\r\n你好世界\r\n\r\n"
                + "2\r\n00:00:03,000 --> 00:00:04,000\r\n2 cats in room 101\r\n";
            // The second cue's text starts with digits yet must appear in the output, while the
            // cue number 2 must not.
            Assert.Equal("1\r\r\n你好世界\r\r\r\n2 cats in room 101\r\n\n", Run("b.srt", CodePagesEncodingProvider.Instance.GetEncoding("gb2312").GetBytes(srt)));
        }
    }
}
