/*
 * Loads one earthquake acceleration record into public fields and writes it back out as text.
 * Records come from two kinds of source. ReadWave searches a binary data file holding many named
 * records and hands the positioned stream to Read. ReadUserWave and ReadUserWave2 each read a
 * comma-separated text layout. All sources fill the same fields: sample count, time step, per-axis
 * sample lists and their peak absolute values, and, for the binary source only, paired spectrum
 * period and value lists. A static folder set through SetEqWave3DFileFolder is shared by every
 * instance and used to build the user-wave, output and data-file paths. Errors caught by the
 * helpers show a message box and reach callers only as a false return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CyriLin;
using System.Windows;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// Instances are reused, and each successful read replaces every field, so one object holds one
    /// record at a time.
    /// </summary>
    public class EqWaveInfo
    {
        public string m_sName = "";
        public string m_sDescription;
        public string m_sDirection = "";
        /// <summary>
        /// Number of samples per axis. The writers index the axis lists up to this count, and Read
        /// reads this many floats for each axis whose flag byte is 1.
        /// </summary>
        public int m_nGroundAccNum;
        /// <summary>
        /// Spacing between samples. ClearZero resets it to 0.02, not to zero.
        /// </summary>
        public double m_dGroundAccTimeStep;
        /// <summary>
        /// Length of the paired m_pAlphTimeStep and m_padAlphX lists. Only Read sets it; the text
        /// readers leave it at 0 through ClearZero.
        /// </summary>
        public int m_nAlphNum;
        /// <summary>
        /// Peak absolute values. The text readers compute them from the samples, while Read takes
        /// the stored values as they are.
        /// </summary>
        public double m_dMaxGroundAccX;
        public double m_dMaxGroundAccY;
        public double m_dMaxGroundAccZ;
        public double m_dMaxAlphX;
        /// <summary>
        /// Per-axis samples. Each is null when the source lacks that axis (in ReadUserWave, or in
        /// Read with a flag other than 1), but after ReadUserWave2 each is empty rather than null.
        /// </summary>
        public List<double> m_padGroundAccX;
        public List<double> m_padGroundAccY;
        public List<double> m_padGroundAccZ;
        /// <summary>
        /// Paired index by index with m_padAlphX; both are filled only by Read.
        /// </summary>
        public List<double> m_pAlphTimeStep;
        public List<double> m_padAlphX;

        /// <summary>
        /// Shared by all instances. Paths are built as folder + "\\" + name + extension, so folder
        /// F and name A give F\A.wav.
        /// </summary>
        private static string m_sEqWave3DFolder = "";

        public EqWaveInfo()
        {
            ClearZero();
        }

        ~EqWaveInfo()
        {
            ClearZero();
        }

        /// <summary>
        /// Must be set before the name-based readers, the writers and GetEqWaveDataFilePaths are
        /// used, since they all build paths from it.
        /// </summary>
        public static void SetEqWave3DFileFolder(string szFolder)
        {
            m_sEqWave3DFolder = szFolder;
        }

        public static string GetEqWave3DFileFolder()
        {
            return m_sEqWave3DFolder;
        }

        /// <summary>
        /// When File.Open throws, this shows a message and returns false, leaving stream unchanged.
        /// On success the caller owns the stream and must close it. FileMode.Create truncates an
        /// existing file.
        /// </summary>
        private static bool OpenFileByCatchException(string sFileName, FileMode fileMode, ref FileStream stream)
        {
            try
            {
                stream = File.Open(sFileName, fileMode);
            }
            catch (Exception)
            {
                MessageBox.Show("不能打开文件" + sFileName, "提示");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads up to count bytes into the front of byteArray, which must hold at least count
        /// bytes; bytes past count keep their old contents. A true result does not promise count
        /// bytes: realReadCount is 0 at end of file and may be smaller near it. On an exception the
        /// stream is closed here, so callers just return false.
        /// </summary>
        private static bool ReadFileByCatchException(FileStream stream, ref byte[] byteArray, int count, ref int realReadCount, string sErrInfo)
        {
            realReadCount = 0;
            try
            {
                realReadCount = stream.Read(byteArray, 0, count);
            }
            catch (Exception)
            {
                MessageBox.Show(sErrInfo, "提示");
                stream.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// On an exception this shows the exception text, closes the stream and returns false, so
        /// callers return without closing it again.
        /// </summary>
        private static bool SeekFileByCatchException(FileStream stream, long lOffset, SeekOrigin seekorigin)
        {
            try
            {
                stream.Seek(lOffset, seekorigin);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "提示");
                stream.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes the whole buffer as UTF-16 little-endian and keeps only the text before the
        /// first NUL character. Fixed-width fields padded with zero bytes therefore come back
        /// trimmed; for example, the bytes 41 00 42 00 00 00 give "AB".
        /// </summary>
        private static string BitConvertToUnicodeString(byte[] values)
        {
            string sValue = System.Text.Encoding.Unicode.GetString(values);
            int nIndex = sValue.IndexOf('\0');
            if (nIndex >= 0)
            {
                sValue = sValue.Substring(0, nIndex);
            }

            return sValue;
        }

        /// <summary>
        /// Returns the next line, or null both at end of stream and when ReadLine throws. In the
        /// second case the reader has already been closed here.
        /// </summary>
        private static string ReadAStringFromFile(StreamReader streamReader)
        {
            string sLine = null;

            try
            {
                sLine = streamReader.ReadLine();
            }
            catch (Exception)
            {
                streamReader.Close();
                return null;
            }

            return sLine;
        }

        // 从字符串带分隔符读取浮点数
        private static bool ReadDoublesFromFile(StreamReader streamReader, int start, int count, ref float[] array)
        {
            // Reads one line, drops its first start characters and fills array[0..count) from the
            // comma-separated values; array must hold count entries. Missing trailing values
            // repeat the last parsed value, or become 0 when nothing parses: with count 10 and the
            // line "1,2,3", array becomes 1,2,3,3,3,3,3,3,3,3. Values past count are ignored.
            string sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            sLine = sLine.Substring(start);

            List<float> values = new List<float>();
            CyriLin.String.ParseDatas(sLine, ref values, ",");
            int realCount = Math.Min(count, values.Count);
            for (int index = 0; index < realCount; index++)
            {
                array[index] = values[index];
            }

            if (realCount == 0)
            {
                for (int index = realCount; index < count; index++)
                {
                    array[index] = 0.0f;
                }
            }
            else
            {
                for (int index = realCount; index < count; index++)
                {
                    array[index] = values[realCount - 1];
                }
            }

            return true;
        }

        // 从字符串带分隔符读取整数
        private static bool ReadIntegersFromFile(StreamReader streamReader, int start, int count, ref int[] array)
        {
            // Same filling rules as the float reader, applied to integers: with count 2 and the
            // line "7", array becomes 7,7.
            string sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            sLine = sLine.Substring(start);

            List<int> values = new List<int>();
            CyriLin.String.ParseDatas(sLine, ref values, ",");
            int realCount = Math.Min(count, values.Count);
            for (int index = 0; index < realCount; index++)
            {
                array[index] = values[index];
            }

            if (realCount == 0)
            {
                for (int index = realCount; index < count; index++)
                {
                    array[index] = 0;
                }
            }
            else
            {
                for (int index = realCount; index < count; index++)
                {
                    array[index] = values[realCount - 1];
                }
            }

            return true;
        }

        /// <summary>
        /// Searches the binary file at szDataFilePath for the record named sWaveName and loads it
        /// through Read. Fields are reset before the file is opened, so a failed or unmatched
        /// search leaves the object empty rather than holding the previous record.
        /// </summary>
        public bool ReadWave(string szDataFilePath, string sWaveName)
        {
            if (sWaveName == null)
            {
                return false;
            }

            ClearZero();

            bool bFound = false;

            FileStream stream = null;
            if (EqWaveInfo.OpenFileByCatchException(szDataFilePath, FileMode.Open, ref stream) == false)
            {
                return false;
            }
            if (stream == null)
            {
                return false;
            }

            // The header is 54 bytes, that is 27 UTF-16 characters. The rest of the freshly zeroed
            // buffer supplies the NUL the decoder stops at.
            byte[] pcArray = new byte[1025];
            int realReadCount = 0;

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 54, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            string sVersion = BitConvertToUnicodeString(pcArray);
            if (sVersion.IndexOf("RENVEVEL WAVE INFO FILE") < 0)
            {
                System.Windows.MessageBox.Show("不是有效的鼎丰地震文件", "提示");
                stream.Close();
                return false;
            }

            // Name fields are num UTF-16 characters, so num * 2 bytes: 256 bytes normally, and 128
            // when the header contains v10.
            int num = 128;
            if (sVersion.IndexOf("v10") >= 0)
            {
                num = 64;
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }

            // CollectWaveName uses this header value as the record count. This loop does not use
            // it and stops at end of file instead.
            int nAllWavesize = BitConverter.ToInt32(pcArray, 0);

            // Each record starts with a num * 2 byte name and a 4-byte size covering the whole
            // record, including those two fields.
            do
            {
                if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, num * 2, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }
                // At end of file no name matched, so the search returns false and the fields
                // stay as ClearZero left them.
                if (realReadCount == 0)
                {
                    bFound = false;
                    break;
                }

                string sName = BitConvertToUnicodeString(pcArray);

                if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }

                // With num 64 and a stored size of 5000, a non-matching record is skipped by
                // seeking 5000 - 128 - 4 = 4868 bytes forward to the next name.
                int n4BytesWavesize = BitConverter.ToInt32(pcArray, 0);
                if (sWaveName == sName)
                {
                    // Steps back 132 or 260 bytes to the start of the record, because Read reads
                    // the name and size again itself.
                    if (EqWaveInfo.SeekFileByCatchException(stream, -num * 2 - 4, SeekOrigin.Current) == false)
                    {
                        return false;
                    }

                    // Read's result becomes the return value; the loop ends either way and the
                    // stream is closed below.
                    bFound = Read(stream, sVersion);
                    break;
                }
                else
                {
                    if (EqWaveInfo.SeekFileByCatchException(stream, n4BytesWavesize - num * 2 - 4, SeekOrigin.Current) == false)
                    {
                        return false;
                    }
                }

            } while (true);

            stream.Close();

            return bFound;
        }

        public bool ReadUserWave(string sWaveName)
        {
            if (sWaveName == null)
            {
                return false;
            }

            string sFilePath = m_sEqWave3DFolder + "\\" + sWaveName + ".wav";
            if (!File.Exists(sFilePath))
            {
                System.Windows.MessageBox.Show("鼎丰用户波文件:" + sFilePath + "不存在!", "提示");
                return false;
            }

            // Scratch buffers; only index 0 of each is used here.
            int[] numberValues = new int[2];
            float[] floatValues = new float[10];

            //--> 从txt文件读取
            List<double> pXValues = null;
            List<double> pYValues = null;
            List<double> pZValues = null;
            double maxX;
            double maxY;
            double maxZ;
            maxX = maxY = maxZ = 0;

            StreamReader streamReader = new StreamReader(sFilePath, System.Text.Encoding.Default);
            if (streamReader == null)
            {
                System.Windows.MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return false;
            }

            string sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            if (EqWaveInfo.ReadDoublesFromFile(streamReader, 0, 1, ref floatValues) == false)
            {
                return false;
            }
            double groundAccTimeStep = floatValues[0];

            // #####地震动：样本X, 样本Y

            sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            if (EqWaveInfo.ReadIntegersFromFile(streamReader, 0, 1, ref numberValues) == false)
            {
                return false;
            }
            int groundAccNum = numberValues[0];

            if (groundAccNum <= 0)
            {
                System.Windows.MessageBox.Show("加速度个数大于0!", "提示");
                streamReader.Close();
                return false;
            } 
           
            sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            //--> 主分量
            if (sLine.IndexOf("主分量") >= 0)
            {
                // Each block spans ceil(count / 10) lines; see ReadUserWaveAcceleration.
                if (ReadUserWaveAcceleration(streamReader, groundAccNum, ref pXValues, ref maxX) == false)
                {
                    return false;
                }
            }

            sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            //--> 次分量
            if (sLine.IndexOf("次分量") >= 0)
            {
                if (ReadUserWaveAcceleration(streamReader, groundAccNum, ref pYValues, ref maxY) == false)
                {
                    return false;
                }
            }

            sLine = ReadAStringFromFile(streamReader);
            if (sLine == null)
            {
                return false;
            }

            //--> 竖直分量
            if (sLine.IndexOf("竖直分量") >= 0)
            {
                if (ReadUserWaveAcceleration(streamReader, groundAccNum, ref pZValues, ref maxZ) == false)
                {
                    return false;
                }
            }

            // 必须使用ClearZero，否则上一次的极值数据没有清除
            ClearZero();

            // ClearZero also sets m_nAlphNum to 0 and nulls the period and value lists, so a user
            // wave never carries spectrum data from an earlier binary record.
            m_dGroundAccTimeStep = groundAccTimeStep;
            m_nGroundAccNum = groundAccNum;
            m_dMaxGroundAccX = maxX;
            m_dMaxGroundAccY = maxY;
            m_dMaxGroundAccZ = maxZ;
            m_padGroundAccX = pXValues;
            m_padGroundAccY = pYValues;
            m_padGroundAccZ = pZValues;
            m_sName = sWaveName;

            streamReader.Close();

            return true;
        }

        // 新波文件格式
        public bool ReadUserWave2(string sWaveName)
        {
            if (sWaveName == null)
            {
                return false;
            }

            string sFilePath = m_sEqWave3DFolder + "\\" + sWaveName + ".wav";
            if (!File.Exists(sFilePath))
            {
                System.Windows.MessageBox.Show("鼎丰用户波文件:" + sFilePath + "不存在!", "提示");
                return false;
            }


            float[] floatValues = new float[10];

            //--> 从txt文件读取
            List<double> pXValues = new List<double>();
            List<double> pYValues = new List<double>();
            List<double> pZValues = new List<double>();
            double maxX;
            double maxY;
            double maxZ;
            maxX = maxY = maxZ = 0;

            StreamReader streamReader = new StreamReader(sFilePath, System.Text.Encoding.Default);
            if (streamReader == null)
            {
                System.Windows.MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return false;
            }

            if (EqWaveInfo.ReadDoublesFromFile(streamReader, 0, 2, ref floatValues) == false)
            {
                return false;
            }
            double groundAccTimeStep = floatValues[0];
            // The count is parsed as a float and truncated, so 1000.9 becomes 1000.
            int groundAccNum = (int)floatValues[1];

            if (groundAccNum <= 0)
            {
                System.Windows.MessageBox.Show("加速度个数大于0!", "提示");
                streamReader.Close();
                return false;
            }

            double temp;
            int line = 2;
            // Number of components found on the current line; at most three are kept.
            int realCount = 3;
            for (int i = 0; i < groundAccNum; i++)
            {
                string sDataLine = ReadAStringFromFile(streamReader);
                if (sDataLine == null)
                {
                    return false;
                }

                List<float> lineValues = new List<float>();
                CyriLin.String.ParseDatas(sDataLine, ref lineValues, ",");
                // Values past the third are ignored. Slots past realCount still hold the previous
                // line's numbers, but they are read only when realCount reaches them.
                realCount = Math.Min(3, lineValues.Count);
                for (int k = 0; k < realCount; k++)
                {
                    floatValues[k] = lineValues[k];
                }

                if (realCount <= 0)
                {
                    System.Windows.MessageBox.Show("文件" + sFilePath + "\n第" + line.ToString() + "行没有加速度数据!", "提示");
                    streamReader.Close();
                    return false;
                }

                // For example, the line "0.1,-0.3" adds 0.1 to X and -0.3 to Y, raises maxY to at
                // least 0.3, and adds nothing to Z.
                pXValues.Add(floatValues[0]);
                temp = Math.Abs(floatValues[0]);
                if (maxX < temp)
                {
                    maxX = temp;
                }

                if (realCount > 1)
                {
                    pYValues.Add(floatValues[1]);
                    temp = Math.Abs(floatValues[1]);
                    if (maxY < temp)
                    {
                        maxY = temp;
                    }
                }

                if (realCount > 2)
                {
                    pZValues.Add(floatValues[2]);
                    temp = Math.Abs(floatValues[2]);
                    if (maxZ < temp)
                    {
                        maxZ = temp;
                    }
                }

                line++;
            }

            // 必须使用ClearZero，否则上一次的极值数据没有清除
            ClearZero();

            // Assigned only after every sample line has parsed, so a failed read keeps the
            // previous record.
            m_dGroundAccTimeStep = groundAccTimeStep;
            m_nGroundAccNum = groundAccNum;
            m_dMaxGroundAccX = maxX;
            m_dMaxGroundAccY = maxY;
            m_dMaxGroundAccZ = maxZ;
            m_padGroundAccX = pXValues;
            m_padGroundAccY = pYValues;
            m_padGroundAccZ = pZValues;
            m_sName = sWaveName;

            streamReader.Close();

            return true;
        }

        /// <summary>
        /// Writes the loaded record to folder\name.txt as UTF-8, replacing any existing file. Every
        /// sample line indexes all three axis lists, so each must be non-null and hold at least
        /// m_nGroundAccNum values.
        /// </summary>
        public bool WriteToText(string sWaveName, bool bReadAlph = false)
        {
            string sFilePath = m_sEqWave3DFolder + "\\" + sWaveName + ".txt";
            FileStream stream = null;

            if (EqWaveInfo.OpenFileByCatchException(sFilePath, FileMode.Create, ref stream) == false)
            {
                return false;
            }
            if (stream == null)
            {
                return false;
            }

            StreamWriter streamWriter = new StreamWriter(stream, System.Text.Encoding.UTF8);
            if (streamWriter == null)
            {
                System.Windows.MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return false;
            }

            //--> 第一行数据
            streamWriter.WriteLine(string.Format("{0:D},{1:G5}//加速度个数,记录时间步长", m_nGroundAccNum, m_dGroundAccTimeStep));

            //--> 标题：主分量（x），次分量（y），竖向分量(z)
            streamWriter.WriteLine("主分量,次分量,竖向分量");

            //--> 数据加速度x，加速度y，加速度z
            for (int i = 0; i < m_nGroundAccNum; i++)
            {
                // G5 keeps five significant digits, so 0.0123456 is written as 0.012346.
                streamWriter.WriteLine(string.Format("{0:G5},{1:G5},{2:G5}", m_padGroundAccX[i], m_padGroundAccY[i], m_padGroundAccZ[i]));
            }

            // With m_nAlphNum 0, the spectrum section is only the two blank lines and the count
            // line.
            if (bReadAlph)
            {
                // 反应谱
                streamWriter.WriteLine();
                streamWriter.WriteLine();

                //--> 第一行数据
                streamWriter.WriteLine(string.Format("{0:D},{1:G5}//反应谱记录个数,主分量(X)反应谱峰值", m_nAlphNum, m_dMaxAlphX));

                if (m_nAlphNum > 0)
                {
                    //--> 标题：反应谱周期，主分量（x）反应谱值
                    streamWriter.WriteLine("反应谱记录时间,主分量(X)反应谱值");

                    //--> 数据反应谱周期，主分量（x）反应谱值
                    for (int i = 0; i < m_nAlphNum; i++)
                    {
                        // The period and value lists are indexed together, so both need m_nAlphNum
                        // entries.
                        streamWriter.WriteLine(string.Format("{0:G5},{1:G5}", m_pAlphTimeStep[i], m_padAlphX[i]));
                    }
                }
            }

            // The writer itself is never closed, so this flush is what moves its buffered text
            // into the file before the underlying stream closes.
            streamWriter.Flush();
            stream.Close();

            return true;
        }

        /// <summary>
        /// Same output as WriteToText except that only the X samples are written, under a single
        /// header, so only m_padGroundAccX needs m_nGroundAccNum values.
        /// </summary>
        public bool WriteToOldWaveText(string szWaveName, bool bReadAlph)
        {
            string sFilePath = m_sEqWave3DFolder + "\\" + szWaveName + ".txt";
            FileStream stream = null;

            if (EqWaveInfo.OpenFileByCatchException(sFilePath, FileMode.Create, ref stream) == false)
            {
                return false;
            }
            if (stream == null)
            {
                return false;
            }

            StreamWriter streamWriter = new StreamWriter(stream, System.Text.Encoding.UTF8);
            if (streamWriter == null)
            {
                System.Windows.MessageBox.Show("不能打开文件" + sFilePath, "提示");
                return false;
            }

            //--> 第一行数据
            streamWriter.WriteLine(string.Format("{0:D},{1:G5}//加速度个数,记录时间步长", m_nGroundAccNum, m_dGroundAccTimeStep));

            //--> 标题：主分量（x）
            streamWriter.WriteLine("主分量");

            //--> 数据加速度x
            for (int i = 0; i < m_nGroundAccNum; i++)
            {
                streamWriter.WriteLine(string.Format("{0:G5}", m_padGroundAccX[i]));
            }

            if (bReadAlph)
            {
                // 反应谱
                streamWriter.WriteLine();
                streamWriter.WriteLine();

                //--> 第一行数据
                streamWriter.WriteLine(string.Format("{0:D},{1:G5}//反应谱记录个数,主分量(X)反应谱峰值", m_nAlphNum, m_dMaxAlphX));

                if (m_nAlphNum > 0)
                {
                    //--> 标题：反应谱周期，主分量（x）反应谱值
                    streamWriter.WriteLine("反应谱记录时间,主分量(X)反应谱值");

                    //--> 数据反应谱周期，主分量（x）反应谱值
                    for (int i = 0; i < m_nAlphNum; i++)
                    {
                        streamWriter.WriteLine(string.Format("{0:G5},{1:G5}", m_pAlphTimeStep[i], m_padAlphX[i]));
                    }
                }
            }

            streamWriter.Flush();
            stream.Close();

            return true;
        }

        /// <summary>
        /// Fills sNames with the user wave names first, then the record names of the binary file
        /// sBuiltInWaveFileName, in file order. User names are added before the binary file is
        /// opened, so after a false return sNames may still hold them, plus any record names read
        /// so far.
        /// </summary>
        public static bool CollectWaveName(string sBuiltInWaveFileName, string sUserWaveFileFolder, ref List<string> sNames)
        {
            sNames.Clear();

            // 记录用户波语句名
            List<string> fileList = new List<string>();
            OS.SearchFiles(sUserWaveFileFolder, "用户波*.wav", ref fileList, true, false);

            foreach (var item in fileList)
            {
                // Keeps everything before the last '.', dropping the .wav extension; the search
                // pattern guarantees a dot is present.
                sNames.Add(item.Substring(0, item.LastIndexOf('.')));
            }

            // 读取内建波波ID
            FileStream stream = null;
            if (EqWaveInfo.OpenFileByCatchException(sBuiltInWaveFileName, FileMode.Open, ref stream) == false)
            {
                return false;
            }
            if (stream == null)
            {
                return false;
            }

            // 提取波名称
            byte[] pcArray = new byte[1025];
            int realReadCount = 0;

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 54, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            string sVersion = BitConvertToUnicodeString(pcArray);
            if (sVersion.IndexOf("RENVEVEL WAVE INFO FILE") < 0)
            {
                System.Windows.MessageBox.Show("不是有效的鼎丰地震文件", "提示");
                stream.Close();
                return false;
            }

            int num = 128;
            if (sVersion.IndexOf("v10") >= 0)
            {
                num = 64;
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }

            // Unlike ReadWave, this walk follows the header count and reads exactly that many
            // records; a count of 0 or less adds no names from the file.
            int numberOfSeismicWaves = BitConverter.ToInt32(pcArray, 0);
            for (int i = 0; i < numberOfSeismicWaves; i++)
            {
                if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, num * 2, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }
                string waveName = BitConvertToUnicodeString(pcArray);
                sNames.Add(waveName);

                if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }

                int waveSize = BitConverter.ToInt32(pcArray, 0);
                // Same skip as in ReadWave: the size minus the name and size fields lands on the
                // next record's name.
                if (EqWaveInfo.SeekFileByCatchException(stream, waveSize - num * 2 - 4, SeekOrigin.Current) == false)
                {
                    return false;
                }
            }

            stream.Close();

            return true;
        }

        /// <summary>
        /// Parses one record starting at its name field. The order is: name, record size,
        /// description length and text, direction length and text, sample count, time step,
        /// spectrum count, three axis peaks, spectrum peak. Then comes a flag byte before each of
        /// the X, Y and Z sample arrays and before the spectrum arrays. An array is read only when
        /// its flag byte is 1 and its count is positive; otherwise its list stays as ReadWave's
        /// reset left it, null. Lengths count UTF-16 characters, and numbers are 4-byte ints or
        /// floats in the machine's byte order.
        /// </summary>
        private bool Read(FileStream stream, string sVersion)
        {
            if (stream == null)
            {
                return false;
            }

            int num = 128;
            if (sVersion.IndexOf("v10") >= 0)
            {
                num = 64;
            }

            // 513 bytes hold the largest fixed field, a 256-byte name, and leave zero bytes after
            // it that act as the name's terminator.
            byte[] pcArray = new byte[513];
            int realReadCount = 0;

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, num * 2, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            m_sName = BitConvertToUnicodeString(pcArray);

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            // The record size is read only to move past it; ReadWave has already used it for
            // skipping.
            int nWaveSize = BitConverter.ToInt32(pcArray, 0);

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            int nDesSize, nDirSize;
            nDesSize = BitConverter.ToInt32(pcArray, 0);
            if (nDesSize > 0)
            {
                // The length counts characters, so 10 characters take 20 bytes. The two extra zero
                // bytes in the buffer guarantee a NUL for the decoder.
                int nPassedBytes = nDesSize * 2;
                byte[] allbyte = new byte[nPassedBytes + 2];
                if (EqWaveInfo.ReadFileByCatchException(stream, ref allbyte, nPassedBytes, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }
                m_sDescription = BitConvertToUnicodeString(allbyte);
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            nDirSize = BitConverter.ToInt32(pcArray, 0);
            if (nDirSize > 0)
            {
                int nPassedBytes = nDirSize * 2;
                byte[] allbyte = new byte[nPassedBytes + 2];
                if (EqWaveInfo.ReadFileByCatchException(stream, ref allbyte, nPassedBytes, ref realReadCount, "读取鼎丰波文件出错") == false)
                {
                    return false;
                }
                m_sDirection = BitConvertToUnicodeString(allbyte);
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            // One sample count is shared by all three axes; each array below holds this many
            // floats when present.
            m_nGroundAccNum = BitConverter.ToInt32(pcArray, 0);

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            // Stored as a 4-byte float and widened to double.
            float fValue = BitConverter.ToSingle(pcArray, 0);
            m_dGroundAccTimeStep = fValue;

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            m_nAlphNum = BitConverter.ToInt32(pcArray, 0);

            // X线加速度极值（count ,Byte-size=4）
            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            fValue = BitConverter.ToSingle(pcArray, 0);
            m_dMaxGroundAccX = fValue;

            // Y线加速度极值（count ,Byte-size=4）
            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            fValue = BitConverter.ToSingle(pcArray, 0);
            m_dMaxGroundAccY = fValue;

            // Z线加速度极值（count ,Byte-size=4）
            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            fValue = BitConverter.ToSingle(pcArray, 0);
            m_dMaxGroundAccZ = fValue;

            // X线反应谱峰值（count ,Byte-size=4）
            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            fValue = BitConverter.ToSingle(pcArray, 0);
            m_dMaxAlphX = fValue;

            // Presence flag for the X array; only the value 1 means samples follow.
            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 1, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }

            if (pcArray[0] == 1 && m_nGroundAccNum > 0)
            {
                //--> 读取地震加速度数值X
                m_padGroundAccX = new List<double>();
                for (int i = 0; i < m_nGroundAccNum; i++)
                {
                    if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                    {
                        return false;
                    }

                    fValue = BitConverter.ToSingle(pcArray, 0);

                    m_padGroundAccX.Add(fValue);
                }
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 1, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }

            if (pcArray[0] == 1 && m_nGroundAccNum > 0)
            {
                //--> 读取地震加速度数值Y
                m_padGroundAccY = new List<double>();
                for (int i = 0; i < m_nGroundAccNum; i++)
                {
                    if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                    {
                        return false;
                    }

                    fValue = BitConverter.ToSingle(pcArray, 0);

                    m_padGroundAccY.Add(fValue);
                }
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 1, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }
            if (pcArray[0] == 1 && m_nGroundAccNum > 0)
            {
                //--> 读取地震加速度数值Z
                m_padGroundAccZ = new List<double>();
                for (int i = 0; i < m_nGroundAccNum; i++)
                {
                    if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                    {
                        return false;
                    }

                    fValue = BitConverter.ToSingle(pcArray, 0);

                    m_padGroundAccZ.Add(fValue);
                }
            }

            if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 1, ref realReadCount, "读取鼎丰波文件出错") == false)
            {
                return false;
            }

            // The spectrum is stored as all m_nAlphNum periods first, then all m_nAlphNum X
            // values, not as interleaved pairs.
            if (pcArray[0] == 1 && m_nAlphNum > 0)
            {
                //--> 读取反应谱时程
                m_pAlphTimeStep = new List<double>();
                m_padAlphX = new List<double>();
                for (int i = 0; i < m_nAlphNum; i++)
                {
                    if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                    {
                        return false;
                    }

                    fValue = BitConverter.ToSingle(pcArray, 0);

                    m_pAlphTimeStep.Add(fValue);
                }

                //--> 读取反应谱数值X
                for (int i = 0; i < m_nAlphNum; i++)
                {
                    if (EqWaveInfo.ReadFileByCatchException(stream, ref pcArray, 4, ref realReadCount, "读取鼎丰波文件出错") == false)
                    {
                        return false;
                    }

                    fValue = BitConverter.ToSingle(pcArray, 0);

                    m_padAlphX.Add(fValue);
                }
            }

            return true;
        }

        /// <summary>
        /// Resets every field to the empty-record state used by the constructor and by each reader
        /// before it stores new data. Lists are emptied before the references are dropped, so a
        /// list obtained earlier from these fields is emptied too.
        /// </summary>
        private void ClearZero()
        {
            m_nGroundAccNum = 0;
            m_dGroundAccTimeStep = 0.02;
            m_nAlphNum = 0;

            m_dMaxGroundAccX = 0;
            m_dMaxGroundAccY = 0;
            m_dMaxGroundAccZ = 0;

            m_dMaxAlphX = 0;

            m_sName = "";
            m_sDescription = null;
            m_sDirection = "";

            if (m_padGroundAccX != null)
            {
                m_padGroundAccX.Clear();
                m_padGroundAccX = null;
            }
            if (m_padGroundAccY != null)
            {
                m_padGroundAccY.Clear();
                m_padGroundAccY = null;
            }
            if (m_padGroundAccZ != null)
            {
                m_padGroundAccZ.Clear();
                m_padGroundAccZ = null;
            }

            if (m_pAlphTimeStep != null)
            {
                m_pAlphTimeStep.Clear();
                m_pAlphTimeStep = null;
            }
            if (m_padAlphX != null)
            {
                m_padAlphX.Clear();
                m_padAlphX = null;
            }
        }

        /// <summary>
        /// Reads iNum values laid out ten per line, with a final shorter line for the remainder,
        /// and returns them with their peak absolute value. For iNum 25 it reads two full lines and
        /// one line of 5. A short line is padded by ReadDoublesFromFile with its last value, so
        /// fewer numbers on a line do not cause a failure. An iNum of 0 or less returns true with a
        /// null list and leaves fMax unchanged.
        /// </summary>
        private bool ReadUserWaveAcceleration(StreamReader streamReader, int iNum, ref List<double> pValues, ref double fMax)
        {
            if (iNum > 0)
            {
                int iLine, isur, nCount, i, j;
                List<double> pTempValues;

                float[] fArray = new float[10];

                iLine = iNum / 10;
                isur = iNum % 10;

                pTempValues = new List<double>();

                j = 0;
                for (i = 0; i < iLine; i++)
                {
                    if (EqWaveInfo.ReadDoublesFromFile(streamReader, 0, 10, ref fArray) == false)
                    {
                        return false;
                    }

                    for (nCount = 0; nCount < 10; nCount++)
                    {
                        pTempValues.Add(fArray[nCount]);
                        j++;
                    }
                }

                if (isur > 0)
                {
                    if (EqWaveInfo.ReadDoublesFromFile(streamReader, 0, isur, ref fArray) == false)
                    {
                        return false;
                    }

                    for (nCount = 0; nCount < isur; nCount++)
                    {
                        pTempValues.Add(fArray[nCount]);
                        j++;
                    }
                }

                // The list holds exactly iNum values here, so indexes 0 to iNum - 1 are in range.
                fMax = Math.Abs(pTempValues[0]);
                double fTemp = 0;

                for (i = 1; i < iNum; i++)
                {
                    fTemp = Math.Abs(pTempValues[i]);
                    if (fMax < fTemp)
                    {
                        fMax = fTemp;
                    }
                }

                pValues = pTempValues;
            }
            else
            {
                pValues = null;
            }

            return true;
        }

        /// <summary>
        /// Returns in sDataFilePath the first data file, in GetEqWaveDataFilePaths order, whose
        /// collected name list contains waveName. CollectWaveName also lists the user .wav names,
        /// and its return value is not checked here, so a user wave name matches on the first data
        /// file checked. With no match, a warning is shown and the path is set to an empty string.
        /// </summary>
        public static bool FindEqWaveFilePath(ref string sDataFilePath, string waveName)
        {
            // 查找所有用户文件名和文件路径
            List<string> sNames = new List<string>();
            List<string> sFilePaths = new List<string>();
            GetEqWaveDataFilePaths(ref sNames, ref sFilePaths);

            // 先内建波
            for (int i = 0; i < sFilePaths.Count(); i++)
            {
                // 读取地震波名称列表    
                List<string> sWavesNames = new List<string>();
                EqWaveInfo.CollectWaveName(sFilePaths[i], EqWaveInfo.m_sEqWave3DFolder, ref sWavesNames);

                // 内建波中有地震波
                for (int j = 0; j < sWavesNames.Count(); j++)
                {
                    if (sWavesNames[j] == waveName)
                    {
                        sDataFilePath = sFilePaths[i];
                        return true;
                    }
                }
            }

            MessageBox.Show("找不到波数据", "警告");
            sDataFilePath = "";
            return false;
        }

        /// <summary>
        /// Builds parallel lists of display labels and data file paths. Three fixed file names are
        /// checked first, in a set order; any other EqWave3DU*.dat in the folder is then appended,
        /// labelled with its file name plus a suffix. Both lists are cleared first and always grow
        /// together, so index i in one matches index i in the other.
        /// </summary>
        public static void GetEqWaveDataFilePaths(ref List<string> sDataNames, ref List<string> sDataFilePaths)
        {
            sDataNames.Clear();
            sDataFilePaths.Clear();

            string sFilePath;
            // 1. 读DAT文件的标准路径
            // 2020.01
            sFilePath = EqWaveInfo.m_sEqWave3DFolder;
            sFilePath += "\\EqWave3DU202001.dat";
            if (File.Exists(sFilePath))
            {
                sDataNames.Add("2020.01版");
                sDataFilePaths.Add(sFilePath);
            }

            // 2020.02
            sFilePath = EqWaveInfo.m_sEqWave3DFolder;
            sFilePath += "\\EqWave3DU202002.dat";
            if (File.Exists(sFilePath))
            {
                sDataNames.Add("2020.02版");
                sDataFilePaths.Add(sFilePath);
            }

            sFilePath = EqWaveInfo.m_sEqWave3DFolder;
            sFilePath += "\\EqWave3DU.dat";
            if (File.Exists(sFilePath))
            {
                sDataNames.Add("2010版");
                sDataFilePaths.Add(sFilePath);
            }

            // 2. 搜索EqWave3DU*.dat
            List<string> sOtherDataFilePath = new List<string>();
            OS.SearchFiles(EqWaveInfo.m_sEqWave3DFolder, "EqWave3DU*.dat", ref sOtherDataFilePath, false, false);

            // 排除找过的eqwave3du.dat
            for (int i = 0; i < sOtherDataFilePath.Count(); i++)
            {
                bool bFinded = false;

                for (int j = 0; j < sDataFilePaths.Count(); j++)
                {
                    // Both paths are lowercased before comparing, so EqWave3DU.dat and
                    // eqwave3du.dat count as the same file and are not listed twice.
                    if (sDataFilePaths[j].ToLower().CompareTo(sOtherDataFilePath[i].ToLower()) == 0)
                    {
                        bFinded = true;
                        break;
                    }
                }
                if (!bFinded)
                {
                    // For example, a found EqWave3DU2021.dat gets the label EqWave3DU2021版.
                    string waveNameVersion = System.IO.Path.GetFileNameWithoutExtension(sOtherDataFilePath[i]);
                    waveNameVersion += "版";
                    sDataNames.Add(waveNameVersion);
                    sDataFilePaths.Add(sOtherDataFilePath[i]);
                }

            }

            // An empty result still returns normally after the warning, and callers see empty
            // lists.
            if (sDataFilePaths.Count() == 0)
            {
                MessageBox.Show("不能找到地震波文件", "警告");
            }
        }
    }
}
