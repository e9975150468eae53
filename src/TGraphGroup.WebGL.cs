/*
 * Builds a standalone HTML page for the current Revit document. The script from WebGLMaker is
 * inlined into a page that pulls in the three.js library. The page is written next to the current
 * project file or in the working directory. Each failure, whether an unusable template or a failed
 * write, ends in a message box and returns.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup
    {
        /// <summary>
        /// 当前模型输出为WebGL网页: 模板AddinDir\WebGL\GsView.js填入模型网格后嵌入html,
        /// 写在当前广厦工程(c:\renvevel\renvevel.pat)所在目录, 没有时写在当前目录
        /// </summary>
        public void WebGLOut()
        {
            // Only an IOException from MakeScript becomes the empty script, and an empty result
            // from either path gets the same template message.
            string sScript;
            try
            {
                sScript = new WebGLMaker().MakeScript();
            }
            catch (IOException)
            {
                sScript = "";
            }
            if (sScript.Length == 0)
            {
                MessageBox.Show("WebGL模板文件" + TGsGlobal.Application.AddinDir + "\\WebGL\\GsView.js不存在或不对");
                return;
            }

            // The working directory is the fallback. Any failure while reading the project file
            // keeps it, including an empty file whose first line cannot be indexed.
            string sDir = Directory.GetCurrentDirectory();
            try
            {
                string sPrj = File.ReadAllLines("c:\\renvevel\\renvevel.pat", Encoding.Default)[0].Trim();
                string sPrjDir = Path.GetDirectoryName(sPrj);
                if (!string.IsNullOrEmpty(sPrjDir) && Directory.Exists(sPrjDir))
                {
                    sDir = sPrjDir;
                }
            }
            catch (Exception)
            {
            }
            string sTitle = TGsGlobal.Application.Document.Title;
            // Characters not allowed in file names become '_', so the title "A/B" gives the file
            // "A_B.html".
            foreach (char ch in Path.GetInvalidFileNameChars())
            {
                sTitle = sTitle.Replace(ch, '_');
            }
            string sFile = Path.Combine(sDir, sTitle + ".html");

            StringBuilder html = new StringBuilder();
            html.Append("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n\t<meta charset=\"utf-8\">\r\n\t<title>");
            html.Append(System.Net.WebUtility.HtmlEncode(sTitle));
            html.Append("</title>\r\n\t<style>body { margin: 0; overflow: hidden; }</style>\r\n");
            html.Append("\t<script src=\"https://cdn.jsdelivr.net/npm/three@0.110.0/build/three.min.js\"></script>\r\n");
            html.Append("</head>\r\n<body>\r\n\t<script>");
            html.Append(sScript);
            html.Append("\t</script>\r\n</body>\r\n</html>\r\n");
            try
            {
                // The file is written as UTF-8 without a byte order mark, which matches the
                // charset the page declares.
                File.WriteAllText(sFile, html.ToString(), new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                MessageBox.Show("写WebGL文件" + sFile + "失败: " + ex.Message);
                return;
            }
            MessageBox.Show("WebGL文件已输出到: " + sFile);
        }
    }
}
