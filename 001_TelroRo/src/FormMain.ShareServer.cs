/*
 * Runs the TCP file-share server side of the form. A listener thread accepts connections and
 * starts one handler thread per socket. Each handler reads command packets, decodes the command
 * name and argument with GlobalVar.StringEncoding, and answers with ACK, ERR or a data reply built
 * by MakePacket. Each handler keeps its own state: a file-name snapshot for listing, a table of
 * open streams addressed by numeric handles from 1000, and cached line offsets for DNC progress
 * display. Handlers also share form-wide state such as m_listDNCFiles, m_nCurrDNCConnections and
 * the m_bAccepted start-up handshake, and both loops check m_bShareFileThreadStop between
 * iterations.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;

namespace TelroRo
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Serves one accepted socket until the peer closes, a receive fails, a handler catches an
		/// exception and breaks, or the stop flag is seen. The same packet buffer is used for
		/// receiving and sending, so each reply is built and sent before the next receive
		/// overwrites it.
		/// </summary>
		private void ShareFileThread(object objSocket)
		{
			int packetLength = 0;
			byte[] sendCmd = new byte[512];
			byte[] sendData = new byte[4000];
			byte[] recvCmd = new byte[512];
			byte[] recvData = new byte[4000];
			byte[] packet = new byte[4000];
			List<string> fileList = new List<string>();
			// Line offset cache passed to InitialFileDNC and DispCurrentDNC; together with
			// currentDNCFile it decides when the cache is rebuilt.
			List<long> lineOffsets = new List<long>();
			Socket socket = (Socket)objSocket;
			int totalLines = 0;
			string currentDNCFile = "";
			// Next handle to hand out. Handle h maps to slot h - 1000 of the three parallel
			// arrays, so valid handles run from 1000 to 1000 + maxFiles - 1, here 1000 to 3023.
			int nextHandle = 1000;
			int maxFiles = 2024;
			// Parallel per-slot arrays hold the open reader, the name the client used to open it,
			// and its resolved full path, which is removed from m_listDNCFiles when the slot is
			// closed.
			StreamReader[] openFiles = new StreamReader[maxFiles];
			string[] openFileNames = new string[maxFiles];
			string[] openFilePaths = new string[maxFiles];
			// One-based position in fileList of the next name NetFindNext returns.
			int findIndex = 0;
			ushort cmdLength = 0;
			ushort dataLength = 0;
			uint totalSize = 0u;
			uint packetIndex = 0u;
			int bytesRead = 0;
			int received = 0;
			byte flag1;
			byte flag2;
			IPEndPoint remoteEndPoint = socket.RemoteEndPoint as IPEndPoint;
			IPAddress remoteAddress = remoteEndPoint.Address;
			// Completes the start-up handshake: the listener cleared m_bAccepted before starting
			// this thread and waits up to five seconds for it to become true.
			this.m_bAccepted = true;
			this.m_nCurrDNCConnections++;
			this.LogToFile(remoteAddress.ToString() + " connected.");
			while (!this.m_bShareFileThreadStop && socket != null)
			{
				try
				{
					received = this.ReceivePacket(socket, packet);
				}
				catch (SocketException ex)
				{
					// A WouldBlock error means the socket was non-blocking; switching it to
					// blocking and retrying lets the next ReceivePacket wait for data. Any other
					// socket error ends the session.
					if (ex.SocketErrorCode == SocketError.WouldBlock)
					{
						socket.Blocking = true;
						continue;
					}
					else
					{
						break;
					}
				}
				// A count of zero or less is treated as the peer closing the connection.
				if (received <= 0)
				{
					break;
				}
				// ParsePacket splits the packet into command bytes and data bytes with their
				// lengths, plus the total size and packet index used by chunked transfers.
				// cmdLength and dataLength are then reused for the reply.
				this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
				Encoding encoding = GlobalVar.StringEncoding;
				string command = encoding.GetString(recvCmd, 0, (int)cmdLength);
				string argument = encoding.GetString(recvData, 0, (int)dataLength);
				if (command == "NOOP")
				{
					try
					{
						Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
						cmdLength = (ushort)encoding.GetByteCount("ACK");
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex2)
					{
						this.LogToFile("NOOP" + ex2.Message);
						break;
					}
				}
				else if (command == "NetFindFirst")
				{
					try
					{
						// Takes a fresh snapshot from GetShareFileListSnap for the argument and
						// returns its first name. Later NetFindNext calls walk the same list. With
						// three names a, b, c the reply is a, and findIndex ends at 2.
						findIndex = 1;
						fileList.Clear();
						this.GetShareFileListSnap(argument, fileList);
						if (fileList.Count > 0)
						{
							// The reply echoes the request's command name, so cmdLength is left as
							// received.
							Array.Copy(recvCmd, sendCmd, (int)cmdLength);
							Array.Copy(encoding.GetBytes(fileList[0]), sendData, encoding.GetByteCount(fileList[0]));
							dataLength = (ushort)encoding.GetByteCount(fileList[0]);
						}
						else
						{
							// An empty listing is answered with ACK and no data, not with ERR.
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							Array.Copy(encoding.GetBytes(""), sendData, encoding.GetByteCount(""));
							dataLength = (ushort)encoding.GetByteCount("");
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						findIndex++;
					}
					catch (Exception ex3)
					{
						this.LogToFile("NetFindFirst" + ex3.Message);
						break;
					}
				}
				else if (command == "NetFindNext")
				{
					try
					{
						// Returns fileList[findIndex - 1] while findIndex is within the count.
						// Continuing the a, b, c example, the calls return b, then c, and a fourth
						// call finds 3 >= 4 false and answers ERR.
						if (fileList.Count >= findIndex)
						{
							Array.Copy(recvCmd, sendCmd, (int)cmdLength);
							string fileName = fileList[findIndex - 1];
							Array.Copy(encoding.GetBytes(fileName), sendData, encoding.GetByteCount(fileName));
							findIndex++;
							dataLength = (ushort)encoding.GetByteCount(fileName);
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							dataLength = 0;
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex4)
					{
						this.LogToFile("NetFindNext" + ex4.Message);
						break;
					}
				}
				else if (command == "NetFindClose")
				{
					try
					{
						// Only acknowledges. fileList stays as it is, and NetFileOpen and
						// NetFileRemove still resolve names against it.
						Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
						cmdLength = (ushort)encoding.GetByteCount("ACK");
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex5)
					{
						this.LogToFile("NetFindClose" + ex5.Message);
						break;
					}
				}
				else if (command == "NetFileOpen")
				{
					try
					{
						// Clears command bytes left over from earlier replies.
						Array.Clear(sendCmd, 0, sendCmd.Length);
						// Scans forward from nextHandle for a free slot, wrapping from 3023 back
						// to 1000. A closed handle is therefore reused only when the scan reaches
						// it again.
						while (openFiles[nextHandle - 1000] != null)
						{
							nextHandle++;
							if (nextHandle >= 1000 + maxFiles)
							{
								nextHandle = 1000;
							}
						}
						// The name is resolved against fileList, the snapshot taken by
						// NetFindFirst.
						if (File.Exists(this.GetShareFileFullName(argument, fileList)))
						{
							string openPath = this.GetShareFileFullName(argument, fileList);
							// Read-only files are opened for reading only, and others for read and
							// write so NetFileWrite can use the same handle. FileShare.ReadWrite
							// lets other openers, including other connections, keep the file open
							// at the same time.
							StreamReader streamReader = new StreamReader(new FileStream(openPath, FileMode.Open, (File.GetAttributes(openPath) & FileAttributes.ReadOnly) != 0 ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite));
							openFiles[nextHandle - 1000] = streamReader;
							openFileNames[nextHandle - 1000] = argument;
							openFilePaths[nextHandle - 1000] = openPath;
							// Registers the path in m_listDNCFiles and refreshes the editor's flag
							// for its current file from IsDNCFileOpened.
							this.m_listDNCFiles.Add(openPath);
							if (this.frmEditor != null)
							{
								this.frmEditor.m_bDNCFile = this.IsDNCFileOpened(this.frmEditor.m_strCurFilePath);
							}
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							// The handle is sent as decimal text. The first open on a connection
							// answers 1000 and moves nextHandle to 1001.
							Array.Copy(encoding.GetBytes(Convert.ToString(nextHandle)), sendData, encoding.GetByteCount(Convert.ToString(nextHandle)));
							dataLength = (ushort)encoding.GetByteCount(Convert.ToString(nextHandle));
							nextHandle++;
							if (nextHandle >= 1000 + maxFiles)
							{
								nextHandle = 1000;
							}
							packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
							socket.Send(packet, packetLength, SocketFlags.None);
						}
						else
						{
							// A missing file answers ERR carrying the handle that would have been
							// used; no slot is filled.
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							Array.Copy(encoding.GetBytes(Convert.ToString(nextHandle)), sendData, encoding.GetByteCount(Convert.ToString(nextHandle)));
							dataLength = (ushort)encoding.GetByteCount(Convert.ToString(nextHandle));
							packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
							socket.Send(packet, packetLength, SocketFlags.None);
						}
					}
					catch (Exception ex6)
					{
						// On failure the client still gets an ERR reply, and then the session
						// ends.
						this.LogToFile("NetFileOpen" + ex6.Message);
						Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
						cmdLength = (ushort)encoding.GetByteCount("ERR");
						Array.Copy(encoding.GetBytes(Convert.ToString(nextHandle)), sendData, encoding.GetByteCount(Convert.ToString(nextHandle)));
						dataLength = (ushort)encoding.GetByteCount(Convert.ToString(nextHandle));
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						break;
					}
				}
				else if (command == "NetFileClose")
				{
					try
					{
						// Handles arrive as decimal text. Subtracting 1000 in unsigned arithmetic
						// turns any value below 1000 into a huge number, so 999 becomes 4294967295
						// and fails the range test with ERR.
						uint handle = Convert.ToUInt32(argument);
						{
							handle -= 1000u;
							if (handle >= 0u && (long)handle < (long)maxFiles && openFiles[handle] != null)
							{
								// Closing the reader frees the slot for a later NetFileOpen. The
								// path is then dropped from m_listDNCFiles and the editor flag is
								// recomputed.
								openFiles[handle].Close();
								openFiles[handle] = null;
								openFileNames[handle] = "";
								GC.Collect();
								this.m_listDNCFiles.Remove(openFilePaths[handle]);
								if (this.frmEditor != null)
								{
									this.frmEditor.m_bDNCFile = this.IsDNCFileOpened(this.frmEditor.m_strCurFilePath);
								}
								Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
								cmdLength = (ushort)encoding.GetByteCount("ACK");
								packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
								socket.Send(packet, packetLength, SocketFlags.None);
							}
							else
							{
								Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
								cmdLength = (ushort)encoding.GetByteCount("ERR");
								packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
								socket.Send(packet, packetLength, SocketFlags.None);
							}
						}
					}
					catch (Exception ex7)
					{
						this.LogToFile("NetFileClose" + ex7.Message);
						break;
					}
				}
				else if (command == "NetFileSeek")
				{
					try
					{
						// Argument format is handle,offset,origin. Origin 1 seeks from the current
						// position, 2 from the end, and any other value from the start. The offset
						// is parsed unsigned, so only zero or forward offsets can be given.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						if (parts.Length == 3)
						{
							uint index = Convert.ToUInt32(parts[0]) - 1000u;
							if ((long)index < (long)maxFiles && openFileNames[index] != null)
							{
								this.GetShareFileFullName(openFileNames[index], this.m_listShare);
							}
							if (index >= 0u && (long)index < (long)maxFiles && openFiles[index] != null)
							{
								Stream baseStream = openFiles[index].BaseStream;
								if (parts[2] == "1")
								{
									baseStream.Seek((long)Convert.ToUInt32(parts[1]), SeekOrigin.Current);
								}
								else if (parts[2] == "2")
								{
									baseStream.Seek((long)Convert.ToUInt32(parts[1]), SeekOrigin.End);
								}
								else
								{
									baseStream.Seek((long)Convert.ToUInt32(parts[1]), SeekOrigin.Begin);
								}
								Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
								cmdLength = (ushort)encoding.GetByteCount("ACK");
							}
							else
							{
								Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
								cmdLength = (ushort)encoding.GetByteCount("ERR");
							}
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex8)
					{
						this.LogToFile("NetFileSeek" + ex8.Message);
						break;
					}
				}
				else if (command == "NetFileRead")
				{
					try
					{
						// Reset so an ERR reply carries no data.
						bytesRead = 0;
						// Argument format is handle,count. Up to count bytes are read straight
						// into sendData and returned under the command name NetFileRead, and a
						// 0-byte result means end of file. sendData holds 4000 bytes, so a larger
						// count makes Read throw and the catch ends the session.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						uint index = Convert.ToUInt32(parts[0]) - 1000u;
						if (index >= 0u && (long)index < (long)maxFiles && openFiles[index] != null)
						{
							Stream baseStream2 = openFiles[index].BaseStream;
							bytesRead = baseStream2.Read(sendData, 0, Convert.ToInt32(parts[1]));
							Array.Copy(encoding.GetBytes("NetFileRead"), sendCmd, encoding.GetByteCount("NetFileRead"));
							cmdLength = (ushort)encoding.GetByteCount("NetFileRead");
							dataLength = (ushort)bytesRead;
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)((ushort)bytesRead), 0u, (ushort)bytesRead);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex9)
					{
						this.LogToFile("NetFileRead" + ex9.Message);
						break;
					}
				}
				else if (command == "NetFileWrite")
				{
					try
					{
						// The data is the handle, a comma, then raw bytes. Only the text before
						// the first comma is parsed, and the rest is written from recvData
						// directly, so commas in the payload do not matter. For 1003,ABC,
						// dataLength is 8 and parts[0] has 4 characters, so 3 bytes are written
						// from offset 5.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						uint index = Convert.ToUInt32(parts[0]) - 1000u;
						if (index >= 0u && (long)index < (long)maxFiles && openFiles[index] != null)
						{
							Stream baseStream4 = openFiles[index].BaseStream;
							baseStream4.Write(recvData, parts[0].Length + 1, (int)dataLength - parts[0].Length - 1);
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							dataLength = 0;
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex10)
					{
						this.LogToFile("NetFileWrite" + ex10.Message);
						break;
					}
				}
				else if (command == "NetFileLength")
				{
					try
					{
						// Returns the stream length as decimal text. Unlike the other handlers, a
						// failure here is only logged: no reply is sent and the session continues.
						uint index = Convert.ToUInt32(argument) - 1000u;
						if (index >= 0u && (long)index < (long)maxFiles && openFiles[index] != null)
						{
							Stream baseStream5 = openFiles[index].BaseStream;
							Array.Copy(encoding.GetBytes("NetFileLength"), sendCmd, encoding.GetByteCount("NetFileLength"));
							cmdLength = (ushort)encoding.GetByteCount("NetFileLength");
							Array.Copy(encoding.GetBytes(Convert.ToString(baseStream5.Length)), sendData, encoding.GetByteCount(Convert.ToString(baseStream5.Length)));
							dataLength = (ushort)encoding.GetByteCount(Convert.ToString(baseStream5.Length));
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							dataLength = 0;
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex11)
					{
						this.LogToFile("NetFileLength" + ex11.Message);
					}
				}
				else if (command == "NetDNCStatus")
				{
					try
					{
						// Argument format is name,currentLine,handle, and only the part of name
						// before the first '#' is used. The reply is sent before the progress
						// display is touched, so display work does not hold back the ACK.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						int index = Convert.ToInt32(parts[2]) - 1000;
						int currentLine = Convert.ToInt32(parts[1]);
						if (index >= 0 && index < maxFiles && openFiles[index] != null)
						{
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							dataLength = 0;
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							dataLength = 0;
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						string[] nameParts = parts[0].Split(new char[]
						{
							'#'
						});
						// The display is updated only while tab page 2 is showing and this
						// connection comes from the host in m_SelectedHost. The offset cache is
						// rebuilt only when it is empty or the file name changed, so repeated
						// updates for one file reuse it.
						if (index >= 0 && index < maxFiles && openFiles[index] != null && this.m_CurTabPage == 2)
						{
							if (remoteAddress.ToString() == this.GetIPFromInfo(this.m_SelectedHost))
							{
								if (lineOffsets.Count == 0 || currentDNCFile != nameParts[0])
								{
									this.InitialFileDNC(nameParts[0], openFiles[index], lineOffsets, out totalLines);
									currentDNCFile = nameParts[0];
								}
								this.DispCurrentDNC(nameParts[0], openFiles[index], currentLine, lineOffsets);
								this.SetLabelText(Convert.ToString(totalLines), this.labelTotalLines);
							}
							else if (lineOffsets.Count > 0)
							{
								// A status update from a host other than the selected one drops
								// this connection's cached offsets, so they are rebuilt if it
								// becomes selected again.
								lineOffsets.Clear();
								GC.Collect();
							}
						}
					}
					catch (Exception exStatus)
					{
						this.LogToFile("NetDNCStatus" + exStatus.Message);
						break;
					}
				}
				else if (command == "NetInitialDNC")
				{
					try
					{
						// Argument format is name,currentLine,handle, and here the whole name is
						// used. A valid handle registers this socket with AddDNCHost.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						int index = Convert.ToInt32(parts[2]) - 1000;
						int currentLine = Convert.ToInt32(parts[1]);
						if (index >= 0 && index < maxFiles && openFiles[index] != null)
						{
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							dataLength = 0;
							this.AddDNCHost(socket);
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							dataLength = 0;
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						// Unlike NetDNCStatus, this does not require tab page 2: a selected host
						// always gets the cache rebuilt and its current line shown at once.
						if (index >= 0 && index < maxFiles && openFiles[index] != null && remoteAddress.ToString() == this.GetIPFromInfo(this.m_SelectedHost))
						{
							this.InitialFileDNC(parts[0], openFiles[index], lineOffsets, out totalLines);
							currentDNCFile = parts[0];
							this.DispCurrentDNC(parts[0], openFiles[index], currentLine, lineOffsets);
						}
						this.LogToFile("NetInitialDNC");
					}
					catch (Exception ex12)
					{
						this.LogToFile("NetInitialDNC" + ex12.Message);
						break;
					}
				}
				else if (command == "NetUninitialDNC")
				{
					try
					{
						// Argument format is name,handle. The offset cache is cleared even when
						// the handle is invalid, and a valid handle removes this socket with
						// RemoveDNCHost.
						string[] parts = argument.Split(new char[]
						{
							','
						});
						int index = Convert.ToInt32(parts[1]) - 1000;
						lineOffsets.Clear();
						if (index >= 0 && index < maxFiles && openFiles[index] != null)
						{
							Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
							cmdLength = (ushort)encoding.GetByteCount("ACK");
							dataLength = 0;
							this.RemoveDNCHost(socket);
						}
						else
						{
							Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
							cmdLength = (ushort)encoding.GetByteCount("ERR");
							dataLength = 0;
						}
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						this.LogToFile("NetUninitialDNC");
					}
					catch (Exception ex13)
					{
						this.LogToFile("NetUninitialDNC" + ex13.Message);
						break;
					}
					GC.Collect();
				}
				else if (command == "CopyFile")
				{
					try
					{
						string[] parts = argument.Split(new char[]
						{
							','
						});
						// Argument format is source,destination, both resolved through
						// m_listShare. File.Copy overwrites an existing destination. The
						// destination's last path segment is added to the share list, an
						// UpdateList broadcast is sent and the view refreshed, all before the ACK
						// goes out.
						string shareFileFullName = this.GetShareFileFullName(parts[0], this.m_listShare);
						string netToNetDstFileFullName = this.GetNetToNetDstFileFullName(parts[1], this.m_listShare);
						parts = netToNetDstFileFullName.Split(new char[]
						{
							'\\'
						});
						File.Copy(shareFileFullName, netToNetDstFileFullName, true);
						Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
						cmdLength = (ushort)encoding.GetByteCount("ACK");
						dataLength = 0;
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						this.AddLocalFileToShareList(parts[parts.Length - 1], netToNetDstFileFullName);
						this.BroadcastUpdateList("UpdateList", "N:\\");
						this.UpdateRemoteShareListView();
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex14)
					{
						// Any failure, including an argument without a comma, answers ERR and ends
						// the session.
						Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
						cmdLength = (ushort)encoding.GetByteCount("ERR");
						dataLength = 0;
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						this.LogToFile("CopyFile" + ex14.Message);
						break;
					}
				}
				else if (command == "NetGetDiskFreeSpace")
				{
					try
					{
						Array.Copy(encoding.GetBytes("NetGetDiskFreeSpace"), sendCmd, encoding.GetByteCount("NetGetDiskFreeSpace"));
						cmdLength = (ushort)encoding.GetByteCount("NetGetDiskFreeSpace");
						// Reports the free space of the drive named by textBoxSharedRoot.Text, in
						// kibibytes as decimal text: 10,485,760 free bytes are reported as 10240.
						DriveInfo driveInfo = new DriveInfo(this.textBoxSharedRoot.Text);
						Array.Copy(encoding.GetBytes(Convert.ToString(driveInfo.AvailableFreeSpace / 1024L)), sendData, encoding.GetByteCount(Convert.ToString(driveInfo.AvailableFreeSpace / 1024L)));
						dataLength = (ushort)encoding.GetByteCount(Convert.ToString(driveInfo.AvailableFreeSpace / 1024L));
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex15)
					{
						Array.Copy(encoding.GetBytes("ERR"), sendCmd, encoding.GetByteCount("ERR"));
						cmdLength = (ushort)encoding.GetByteCount("ERR");
						dataLength = 0;
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, (uint)dataLength, 0u, dataLength);
						socket.Send(packet, packetLength, SocketFlags.None);
						this.LogToFile("NetGetDiskFreeSpace" + ex15.Message);
						break;
					}
				}
				else if (command == "NetFileRemove")
				{
					try
					{
						// The name is resolved against the find snapshot. File.Delete does not
						// throw for a missing file, so that case still answers ACK. Other failures
						// end the session without a reply.
						File.Delete(this.GetShareFileFullName(argument, fileList));
						Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
						cmdLength = (ushort)encoding.GetByteCount("ACK");
						packetLength = this.MakePacket(packet, sendCmd, cmdLength, sendData, 0u, 0u, 0);
						socket.Send(packet, packetLength, SocketFlags.None);
					}
					catch (Exception ex16)
					{
						this.LogToFile("NetFileRemove" + ex16.Message);
						break;
					}
				}
				else if (command == "STOR")
				{
					// Sends a shared file to the client. The first reply is ACK with the file
					// length both as decimal text and as totalSize. The client must answer with a
					// packet longer than 13 bytes whose command starts with the ASCII codes of ACK
					// and whose totalSize is 0 before any data is sent.
					StreamReader storReader = null;
					Stream stream = null;
					FileInfo fileInfo = null;
					try
					{
						storReader = new StreamReader(this.GetShareFileFullName(argument, this.m_listShare));
						stream = storReader.BaseStream;
						fileInfo = new FileInfo(this.GetShareFileFullName(argument, this.m_listShare));
						// Wrapping the existing socket in a TcpClient gives a NetworkStream over
						// it for the writes and the DataAvailable check below.
						TcpClient tcpClient = new TcpClient();
						tcpClient.Client = socket;
						NetworkStream networkStream = tcpClient.GetStream();
						byte[] chunk = new byte[4000];
						int chunkSize = 3000;
						Array.Copy(encoding.GetBytes("ACK"), sendCmd, encoding.GetByteCount("ACK"));
						Array.Copy(encoding.GetBytes(Convert.ToString(fileInfo.Length)), chunk, encoding.GetByteCount(Convert.ToString(fileInfo.Length)));
						packetLength = this.MakePacket(packet, sendCmd, (ushort)encoding.GetByteCount("ACK"), chunk, (uint)fileInfo.Length, 0u, (ushort)encoding.GetByteCount(Convert.ToString(fileInfo.Length)));
						networkStream.Write(packet, 0, packetLength);
						if (networkStream.Read(packet, 0, 4000) > 13)
						{
							this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
							if (recvCmd[0] == 65 && recvCmd[1] == 67 && recvCmd[2] == 75 && totalSize == 0u)
							{
								Array.Copy(encoding.GetBytes("STOR"), sendCmd, encoding.GetByteCount("STOR"));
								int chunkIndex;
								// Sends full 3000-byte chunks one at a time. Each chunk is tagged
								// with the file length and its chunk index and followed by a wait
								// for the client's ACK. A short or non-ACK reply stops the loop. A
								// 7000-byte file sends chunks 0 and 1 here.
								for (chunkIndex = 0; chunkIndex < fileInfo.Length / chunkSize; chunkIndex++)
								{
									stream.Read(chunk, 0, chunkSize);
									// The command length 4 covers the four characters of STOR.
									packetLength = this.MakePacket(packet, sendCmd, 4, chunk, (uint)fileInfo.Length, (uint)chunkIndex, (ushort)chunkSize);
									networkStream.Write(packet, 0, packetLength);
									// A closed connection reads as ready with no data, and ReceivePacket
									// then ends the transfer.
									while (!networkStream.DataAvailable && !socket.Poll(0, SelectMode.SelectRead))
									{
										Thread.Sleep(5);
									}
									if (this.ReceivePacket(socket, packet) <= 13)
									{
										break;
									}
									this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
									if (recvCmd[0] != 65 || recvCmd[1] != 67 || recvCmd[2] != 75 || totalSize != 0u)
									{
										break;
									}
									Thread.Sleep(500);
								}
								// The final partial chunk carries length % 3000 bytes under the
								// next index; for 7000 bytes that is 1000 bytes as chunk 2. A
								// zero-length file skips the loop and sends one empty STOR packet
								// as chunk 0.
								if (fileInfo.Length == 0L || fileInfo.Length % (long)chunkSize != 0L)
								{
									Array.Copy(encoding.GetBytes("STOR"), sendCmd, encoding.GetByteCount("STOR"));
									stream.Read(chunk, 0, (int)(fileInfo.Length % (long)chunkSize));
									packetLength = this.MakePacket(packet, sendCmd, 4, chunk, (uint)fileInfo.Length, (uint)chunkIndex, (ushort)(fileInfo.Length % (long)chunkSize));
									socket.Send(packet, packetLength, SocketFlags.None);
									if (this.ReceivePacket(socket, packet) > 13)
									{
										this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
									}
								}
							}
						}
					}
					catch (Exception ex17)
					{
						if (stream != null)
						{
							stream.Close();
						}
						this.LogToFile("STOR" + ex17.Message);
						break;
					}
					// On success the file stream is closed here, and on failure in the catch; the
					// handler then waits for the next command.
					if (stream != null)
					{
						stream.Close();
					}
					fileInfo = null;
					storReader = null;
				}
				else if (command == "RETR")
				{
					// Receives a file from the client into the path GetRETRFileFullName builds
					// from the argument, creating or overwriting it. After an initial ACK, each
					// data packet is written and acknowledged until the byte count reaches
					// totalSize. An ACK with totalSize 0 from the client stops the transfer early.
					StreamWriter streamWriter = null;
					Stream writeStream = null;
					bool failed = false;
					try
					{
						streamWriter = new StreamWriter(this.GetRETRFileFullName(argument, this.m_listShare));
						writeStream = streamWriter.BaseStream;
						int written = 0;
						this.CmdACK(socket);
						if (this.ReceivePacket(socket, packet) > 0)
						{
							this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
							// The first packet must carry the ASCII codes of RETR and a nonzero
							// totalSize; otherwise nothing is written.
							if (recvCmd[0] == 82 && recvCmd[1] == 69 && recvCmd[2] == 84 && recvCmd[3] == 82 && totalSize != 0u)
							{
								this.CmdACK(socket);
								writeStream.Write(recvData, 0, (int)dataLength);
								written += (int)dataLength;
								while ((long)written != (long)((ulong)totalSize))
								{
									if (this.ReceivePacket(socket, packet) <= 0)
									{
										break;
									}
									this.ParsePacket(packet, recvCmd, ref cmdLength, recvData, ref totalSize, ref packetIndex, ref dataLength, out flag1, out flag2);
									if (recvCmd[0] == 65 && recvCmd[1] == 67 && recvCmd[2] == 75 && totalSize == 0u)
									{
										break;
									}
									writeStream.Write(recvData, 0, (int)dataLength);
									written += (int)dataLength;
									// When the count reaches totalSize, the writer is flushed and
									// closed before the final ACK, so the file is on disk when the
									// client is told.
									if ((long)written == (long)((ulong)totalSize))
									{
										streamWriter.Close();
										this.CmdACK(socket);
										break;
									}
									this.CmdACK(socket);
								}
							}
						}
					}
					catch (Exception ex18)
					{
						failed = true;
						this.LogToFile("RETR" + ex18.Message);
					}
					finally
					{
						// Runs on success and failure alike: the stream is closed and the view
						// refreshed. When the argument has the form x,path and path contains a
						// backslash, its last segment is added to the share list; for
						// a,C:\dir\P1.NC that is P1.NC.
						if (writeStream != null)
						{
							writeStream.Close();
						}
						string[] parts = argument.Split(new char[]
						{
							','
						});
						if (parts.Length == 2)
						{
							parts = parts[1].Split(new char[]
							{
								'\\'
							});
							if (parts.Length > 1)
							{
								this.AddLocalFileToShareList(parts[parts.Length - 1], this.GetRETRFileFullName(argument, this.m_listShare));
							}
						}
						this.UpdateRemoteShareListView();
					}
					// A failed RETR ends the session only after the finally block has run.
					if (failed)
					{
						break;
					}
				}
			}
			// Session cleanup closes every handle still open and removes its path from
			// m_listDNCFiles, so a dropped client does not leave its paths registered.
			for (int j = 0; j < maxFiles; j++)
			{
				if (openFiles[j] != null)
				{
					openFiles[j].Close();
					openFiles[j] = null;
					this.m_listDNCFiles.Remove(openFilePaths[j]);
				}
			}
			if (socket != null)
			{
				// The socket is also removed from the DNC hosts, which covers a session that ended
				// without NetUninitialDNC.
				this.RemoveDNCHost(socket);
				socket.Close();
				socket = null;
			}
			this.m_nCurrDNCConnections--;
			GC.Collect();
			this.LogToFile(remoteAddress.ToString() + " closed connection.");
		}
		/// <summary>
		/// Listens on m_thisIP:m_thisPort and hands each accepted socket to a new ShareFileThread.
		/// If creating or running the listener throws, the error is logged after a one-second pause
		/// and a new listener is created, until the stop flag is set. m_bThreadRunning reports
		/// whether this loop is active.
		/// </summary>
		private void ShareFileListenThread()
		{
			int idleCount = 0;
			this.m_bThreadRunning = true;
			while (!this.m_bShareFileThreadStop)
			{
				try
				{
					this.LogToFile("Listen to>" + this.m_thisIP + ":" + this.m_thisPort);
					TcpListener tcpListener = new TcpListener(IPAddress.Parse(this.m_thisIP), Convert.ToInt32(this.m_thisPort));
					tcpListener.Start();
					while (!this.m_bShareFileThreadStop)
					{
						// While m_nCurrSocketConnections is above MAX_SOCKET_CONNECTIONS no
						// connection is accepted, and the check repeats every second.
						if (this.m_nCurrSocketConnections > MAX_SOCKET_CONNECTIONS)
						{
							Thread.Sleep(1000);
						}
						else
						{
							// Polls Pending once a second instead of blocking in AcceptSocket, so
							// the stop flag is noticed within about a second. idleCount++ <= 10
							// continues for counts 0 through 10, so every twelfth idle second
							// resets the count and runs a collection. The count carries over
							// between connections.
							while (!tcpListener.Pending() && !this.m_bShareFileThreadStop)
							{
								Thread.Sleep(1000);
								if (idleCount++ <= 10)
								{
									continue;
								}
								idleCount = 0;
								GC.Collect();
							}
							if (this.m_bShareFileThreadStop)
							{
								break;
							}
							this.m_Socket = tcpListener.AcceptSocket();
							// m_bAccepted is cleared before the handler starts. The wait below
							// lasts until the handler sets it or five seconds pass, so handler
							// start-ups follow one another.
							this.m_bAccepted = false;
							ParameterizedThreadStart start = new ParameterizedThreadStart(this.ShareFileThread);
							Thread thread = new Thread(start);
							thread.Start(this.m_Socket);
							// The socket reaches the handler as the thread argument, so the field
							// is cleared right away.
							this.m_Socket = null;
							int waitSeconds = 5;
							while (!this.m_bAccepted && waitSeconds > 0)
							{
								Thread.Sleep(1000);
								waitSeconds--;
							}
						}
					}
					tcpListener.Stop();
					tcpListener = null;
				}
				catch (Exception ex)
				{
					Thread.Sleep(1000);
					this.LogToFile("ShareFileListenThread:" + ex.Message);
				}
				finally
				{
					GC.Collect();
				}
			}
			this.m_bThreadRunning = false;
		}
		/// <summary>
		/// Disposes the designer components container when called with disposing true, then lets
		/// Form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
