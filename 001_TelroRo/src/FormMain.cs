/*
 * Keeps the list of shared files and shows a DNC text file in pages in the form. Adding a local
 * path stores one comma-separated entry with a packed DOS date and time. If a connection to the
 * remote endpoint opens, it then sends an update-list command and closes the connection. For DNC
 * files, InitialFileDNC must run first: it builds the table of line start offsets that
 * DispCurrentDNC uses to seek to and read a window of lines into the list box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using System.Net.Sockets;
using System.IO;

namespace TelroRo
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Covers only the test-and-set of m_bShareListLock; the monitor is released before the
        /// list changes, so the flag is what makes other callers wait.
        /// </summary>
        private readonly object m_objShareListSync = new object();

        private void AddLocalFileToShareList(String strFile, String strFullName)
        {
            lock (m_objShareListSync)
            {
                while (m_bShareListLock) ;
                m_bShareListLock = true;
            }

            try
            {
                FileInfo fi = new FileInfo(strFullName);
                int date,time;
                if((fi.Attributes&FileAttributes.Directory) == FileAttributes.Directory)
                {
                    if(!IsAlreadyInShareList(strFile,"16"))
                    {
                        // Packs the date and time the DOS way, with years counted from 1980 and
                        // seconds halved; 2021-03-15 14:30:46 gives date (41<<9)|(3<<5)|15 = 21103
                        // and time (14<<11)|(30<<5)|23 = 29655.
                        date = ((fi.LastWriteTime.Year-1980)<<9) | (fi.LastWriteTime.Month<<5) | (fi.LastWriteTime.Day);
                        time = (fi.LastWriteTime.Hour<<11) | (fi.LastWriteTime.Minute<<5) | (fi.LastWriteTime.Second/2);
                        // Entry fields are name, size, type code, date, time and full path;
                        // directories store size 0 and code 16, and files store code 32.
                        m_listShare.Add(strFile + ",0,16,"+Convert.ToString(date)+","+Convert.ToString(time)+","+strFullName);
                    }
                }
                else
                {
                    if(!IsAlreadyInShareList(strFile,"32"))
                    {
                        date = ((fi.LastWriteTime.Year-1980)<<9) | (fi.LastWriteTime.Month<<5) | (fi.LastWriteTime.Day);
                        time = (fi.LastWriteTime.Hour<<11) | (fi.LastWriteTime.Minute<<5) | (fi.LastWriteTime.Second/2);
                        m_listShare.Add(strFile + ","+Convert.ToString(fi.Length)+",32,"+Convert.ToString(date)+","+Convert.ToString(time)+","+strFullName);
                    }
                }
                // The remote side is told about the change only when the connection succeeds; the
                // local entry is kept either way.
                if (ConnectTo(m_strRemoteIPPort, false))
                {
                    this.CmdUpdateList("N:\\");
                    CloseConnect();
                }
            }
            finally
            {
                // Clearing the flag in finally lets waiting callers go on even when a file lookup
                // or the connection throws.
                m_bShareListLock = false;
            }
        }

        /// <summary>
        /// Splits on backslash and colon and returns the second piece only when there are exactly
        /// two pieces, so "name:value" gives "value" and anything else gives an empty string.
        /// </summary>
        String GetIPFromInfo(String str)
        {
            char[] Delim = { '\\', ':' };
            string[] Tok;
            Tok = str.Split(Delim);
            if(Tok.Length==2)
            {
                return Tok[1];
            }
            return "";
        }

        private void InitialFileDNC(String strName,StreamReader fsDNC, List<long> listDNC,out int nTotalLines)
        {
            Stream s = fsDNC.BaseStream;

            listDNC.Clear();

            string strLine = "";
            int nLines = 0;
            long lLenth = 0;
            s.Seek(0, SeekOrigin.Begin);
            //for DNC file ,len of CRLF is 2	
            listDNC.Add(0);
            while (!fsDNC.EndOfStream)
            {
                strLine = fsDNC.ReadLine();
                // Counts one byte per character plus a two-byte CRLF.
                lLenth += strLine.Length + 2;
                listDNC.Add(lLenth);
                nLines++;
            }
            
            SetLabelText(Convert.ToString(nLines), labelTotalLines);
            nTotalLines = nLines;
        }

        private void DispCurrentDNC(String strName,StreamReader fsDNC, int nLines, List<long> listDNC)
        {
            Byte[] aLine = new Byte[260];
            Stream s = fsDNC.BaseStream;
            int nCurrLine = 0;
            try
            {
                SetLabelText(strName, labelFileName);
                // nLines is the zero-based first line; the label shows it one-based.
                SetLabelText(Convert.ToString(nLines + 1), labelLineNum);
                ListBoxBeginUpdate(listBoxDNC);
                ListBoxClear(listBoxDNC);
                if (m_nlistBoxDNCItems > 0)
                {
                    for (int i = 0; i < m_nlistBoxDNCItems; i++)
                    {
                        if (nLines + 1 + i >= listDNC.Count)
                        {
                            break;
                        }
                        // The length includes the trailing CRLF, so those bytes are read and shown
                        // too.
                        nCurrLine = (int)(listDNC[nLines + i + 1] - listDNC[nLines + i]);
                        s.Seek(listDNC[nLines + i], SeekOrigin.Begin);
                        // Reads at most 256 bytes per line so the read fits the 260-byte buffer.
                        if (nCurrLine >= 256)
                        {
                            s.Read(aLine, 0, 256);
                            Encoding ASCII = Encoding.ASCII;
                            ListBoxAdd(ASCII.GetString(aLine, 0, 256), listBoxDNC);
                        }
                        else
                        {
                            s.Read(aLine, 0, nCurrLine);
                            Encoding ASCII = Encoding.ASCII;
                            ListBoxAdd(ASCII.GetString(aLine, 0,(int)(listDNC[nLines + 1 + i]-listDNC[nLines+i])), listBoxDNC);
                        }
                    }
                }
                ListBoxSelect(0, listBoxDNC);
                ListBoxEndUpdate(listBoxDNC);
            }
            catch (Exception ex)
            {
                LogToFile(ex.Message);
            }
        }
    }
}
