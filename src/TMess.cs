/*
 * Keeps a list of messages and mirrors them, one line each, to a text file named by
 * m_sPrjFullName. Whenever the list is empty, the next Add closes any previous file and recreates
 * it with FileMode.Create, so after Clear the file on disk is truncated on the following message.
 * SetPrjFullName therefore has to run before the first Add. The positioned overload also converts
 * a user-space point to device coordinates through the shared GraphGroup and stores it with the
 * view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;


namespace PrivoNia
{
    public class TMess
    {
        public string m_sPrjFullName;
        public List<string> m_sMessages = new List<string>();

        public List<View> m_ViewForMessages = new List<View>();

        public List<XYZ> m_PosForMessages = new List<XYZ>();

        private FileStream m_stream;
        private StreamWriter m_streamWriter;

         public TMess()
        {
            
        }
         /// <summary>
         /// The finalizer leaves the file alone; the writer flushes on every write, and the stream
         /// releases its own handle if CloseFile was never called explicitly.
         /// </summary>
         ~TMess()
         {
         }
         public void CloseFile()
         {
             if (m_streamWriter != null)
             {
                 m_streamWriter.Close();
             }
             if (m_stream != null) 
             {
                m_stream.Close();
             }
             
         }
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

        public void SetPrjFullName(string szPrjFullName)
        {
            m_sPrjFullName = szPrjFullName;

        }
        public void Add(string message, bool AddToWarningFileName=true)
        {
            if (m_sMessages.Count() == 0)
            {
                CloseFile();
                if(!OpenFileByCatchException(m_sPrjFullName, FileMode.Create, ref m_stream))
                {
                    // If the file cannot be opened, the message is dropped as well, leaving the
                    // list empty so the next Add tries to open the file again.
                    return;
                }
                m_streamWriter = new StreamWriter(m_stream) { AutoFlush = true };

            }
            m_sMessages.Add(message);
            // Passing false keeps the message in memory only, though an empty list still makes
            // this call create the file.
            if (AddToWarningFileName)
            {
                m_streamWriter.WriteLine(message);
            }
            
        }

        public void Add(float x, float y, View view, string message, bool AddToWarningFileName=true)
        {
            if (m_sMessages.Count() == 0)
            {
                CloseFile();
                if (!OpenFileByCatchException(m_sPrjFullName, FileMode.Create, ref m_stream))
                {
                    return;
                }
                m_streamWriter = new StreamWriter(m_stream) { AutoFlush = true };

            }
            m_sMessages.Add(message);
            if (AddToWarningFileName)
            {
                m_streamWriter.WriteLine(message);
            }
            

            double deviceX, deviceY;
            deviceX = deviceY = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref deviceX, ref deviceY);

            XYZ p = new XYZ(deviceX, deviceY, 0);

            // Only this overload fills the position and view lists, so when the plain Add is also
            // used they can be shorter than m_sMessages and their indexes need not line up with
            // it.
            m_PosForMessages.Add(p);

            m_ViewForMessages.Add(view);
        }

        public void Clear()
        {
            m_sMessages.Clear();
            m_PosForMessages.Clear();
            m_ViewForMessages.Clear();
        }
    }
}
