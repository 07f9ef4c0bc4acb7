/*
 * Converts each .ass and .srt subtitle file in the current directory into a .txt file of the same
 * name that keeps only the dialogue text. Each file is read whole, stripped by a chain of regex
 * replacements, and written beside the original; .srt input is decoded as GB2312.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace AssConvertText {
    class Program {
        static void Main(string[] args) {
            // 注册GB2312编码
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // 生成ass文件的目录
            string Path = Directory.GetCurrentDirectory();
            
            // 取得当前目录下所有的ass文件
            FileInfo[] assFiles = new DirectoryInfo(Path).GetFiles("*.ass");

            // 对所有ass文件转换
            foreach (FileInfo assFile in assFiles) {
                // 读取ass
                StreamReader sr = new StreamReader(assFile.FullName);  

                // 去除前面信息部分
                Regex r = new Regex(@"\[[\s\S]*?Dia");
                // The lazy match removes each span from a "[" to the next "Dia", so header
                // sections disappear and "Dia" is put back.
                string replacedStr = r.Replace(sr.ReadToEnd(), "Dia");

                sr.Dispose();
                
                // 去除时间轴
                r = new Regex(@"(Dialogue).*(0,0,{2})");
                // The pattern is "0,0,,"; because "." stops at a newline, each Dialogue line loses
                // everything up to its last "0,0,,".
                replacedStr = r.Replace(replacedStr, "");
                
                // 去除后面信息部分
                r = new Regex(@"\\N|{.*?\}");
                // "\N" breaks and {…} override tags become line breaks.
                replacedStr = r.Replace(replacedStr, "\n\r");
            
                // 写入txt文件
                StreamWriter sw = new StreamWriter(assFile.DirectoryName + "/" + assFile.Name.Substring(0, assFile.Name.Length - 4) + ".txt");
                sw.WriteLine(replacedStr);
                sw.Flush();
                sw.Close();
            }

            // 取得当前目录下所有的srt文件
            FileInfo[] srtFiles = new DirectoryInfo(Path).GetFiles("*.srt");

            // 对所有srt文件转换
            foreach (FileInfo srtFile in srtFiles) {
                // 读取srt
                StreamReader sr = new StreamReader(srtFile.FullName, Encoding.GetEncoding("gb2312"));  

                // 去除时间轴id和信息
                Regex r = new Regex(@"\n[\d:, >-]*\d(?=\r?\n)");
                // Deletes a line made only of digits, colons, commas, spaces, "-" and ">", such as
                // "00:00:01,000 --> 00:00:02,000", while leaving the newline that follows it.
                string replacedStr = r.Replace(sr.ReadToEnd(), "");

                // 去除空白行
                r = new Regex(@"\n\r");
                // With CRLF input, "\r\n\r\n" becomes "\r\n", which drops the blank line.
                replacedStr = r.Replace(replacedStr, "");
    
                // 写入txt文件
                StreamWriter sw = new StreamWriter(srtFile.DirectoryName + "/" + srtFile.Name.Substring(0, srtFile.Name.Length - 4) + ".txt");
                sw.WriteLine(replacedStr);
                sw.Flush();
                sw.Close();
            }
        }
    }
}
