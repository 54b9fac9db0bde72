/*
 * Writes one subroutine or interrupt ladder block, chosen in the project tree, into a binary .sbd
 * file along with its row comments, referenced devices, tables and P labels. Export_Click finds
 * the selected node again after ProjTreeUpdate. It then reads any stored version and author from
 * the block's 50-byte info area into a SubroutineDialog, and builds the file only after the user
 * confirms that dialog. The Subroutine and Interrupt branches run the same steps against
 * SubLadManger or InterruptLadManger, and both reuse the form field dicExtendInfo, which is
 * cleared and refilled through addExtendInfoIntoDic on each export. The byte array starts with
 * room for the fixed fields plus 1024 spare bytes and grows in batches as the variable sections
 * are written, so the CRC lands in its last two bytes. Any exception while building or saving is
 * caught and reported with the ExportFail message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CNCNetLib;

namespace MLCEditor
{
	public partial class MainForm : Form
	{
		#region Events
		
		/// <summary>
		/// Control runs in this order: find the node, pre-fill the dialog from stored info, show
		/// the dialog, build the file, offer a save dialog. Each exit path ends with the dialog
		/// disposed.
		/// </summary>
		private void Export_Click(object sender, EventArgs e)
		{
			// The text is captured before ProjTreeUpdate so the node can be found again by name
			// afterwards; the search below selects it anew.
			string strTreeViewSelectText = treeView1.SelectedNode.Text;
			
			ProjTreeUpdate();
			
			// The first pass searches the Subroutine children and the second the Interrupt
			// children. A match on the first pass ends the loop, so a name found in both groups
			// resolves to the subroutine. The export fails here only when neither group holds the
			// name.
			for (int p = 0; p < 2; p++) {
				
				TreeNode[] mysearch = null;
				
				if (p == 0) {
					
					mysearch = treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Cast<TreeNode>().Where(r => r.Text == strTreeViewSelectText).ToArray();
					
				} else if (p == 1) {
					
					mysearch = treeView1.Nodes[0].Nodes["Interrupt"].Nodes.Cast<TreeNode>().Where(r => r.Text == strTreeViewSelectText).ToArray();
				}
				
				if (mysearch.Length == 0) {
					
					if (p == 1) {
						
						MessageBox.Show(MainData.rmLang.GetString("ExportFail"));
						
						return;
					}
				} else {
					
					// The first match becomes SelectedNode, and its Parent name decides every
					// later branch.
					treeView1.SelectedNode = mysearch[0];

					break;
				}
			}
			{
				// The dialog carries label, comment, version and author; its edited Version,
				// Author and Comment are what go into the file header.
				SubroutineDialog mydlg = new SubroutineDialog(false, LDB);
				
				mydlg.Label = treeView1.SelectedNode.Text;
				
				mydlg.Comment = LDB.Comment.GetDeviceComment(treeView1.SelectedNode.Text);
				
				// The parent node's name picks which manager's lists are read; any other parent
				// ends the export with a failure message.
				if (treeView1.SelectedNode.Parent.Name.CompareTo("Subroutine") == 0) {
					
					for (int i = 0; i < SubLadManger.iSubroutineNum; ++i) {
						
						// Only blocks whose first byte has 0x1 in its high nibble carry an info
						// area. For them, bytes 1 to 49 hold the stored text, copied into a
						// 50-byte buffer whose last byte stays zero.
						if (treeView1.SelectedNode.Text.CompareTo(SubLadManger.listSubLadLabelName[i]) == 0 && (SubLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
							
							byte[] fbuf = new byte[50];
							
							Array.Copy(SubLadManger.listSubroutineLdmem[i], 1, fbuf, 0, 49);
							
							string strInfo = MainData.MLCEncoding.GetString(fbuf);
							
							// Both tags must be present. Example: text "#Version:1.2#Author:xyz"
							// has the version tag at 0, so versionStart is 9; the author tag sits
							// at 12, so authorStart is 20; Version becomes the 3 characters "1.2"
							// and Author everything from index 20.
							if (strInfo.IndexOf("#Version:") != -1 && strInfo.IndexOf("#Author:") != -1) {
								
								int versionStart = strInfo.IndexOf("#Version:") + 9;
								int authorStart = strInfo.IndexOf("#Author:") + 8;
								
								mydlg.Version = strInfo.Substring(versionStart, strInfo.IndexOf("#Author:") - versionStart);
								mydlg.Author = strInfo.Substring(authorStart);
							}
						}
					}
					
				} else if (treeView1.SelectedNode.Parent.Name.CompareTo("Interrupt") == 0) {
					
					
					// The same info-area extraction as the subroutine case, run against the
					// interrupt manager's lists.
					for (int i = 0; i < InterruptLadManger.iSubroutineNum; ++i) {
						
						if (treeView1.SelectedNode.Text.CompareTo(InterruptLadManger.listSubLadLabelName[i]) == 0 && (InterruptLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
							
							byte[] fbuf = new byte[50];
							
							Array.Copy(InterruptLadManger.listSubroutineLdmem[i], 1, fbuf, 0, 49);
							
							string strInfo = MainData.MLCEncoding.GetString(fbuf);
							
							if (strInfo.IndexOf("#Version:") != -1 && strInfo.IndexOf("#Author:") != -1) {
								
								int versionStart = strInfo.IndexOf("#Version:") + 9;
								int authorStart = strInfo.IndexOf("#Author:") + 8;
								
								mydlg.Version = strInfo.Substring(versionStart, strInfo.IndexOf("#Author:") - versionStart);
								mydlg.Author = strInfo.Substring(authorStart);
							}
						}
					}
				} else {
					
					// The parent is neither group, so the dialog is released before the failure
					// message and the early return.
					if (!mydlg.IsDisposed) {
						
						mydlg.Dispose();
						
						GC.Collect();
					}
					
					MessageBox.Show(MainData.rmLang.GetString("ExportFail"));
					
					return;
				}
				
				// Nothing is built unless the user confirms the dialog; a cancel falls through to
				// the disposal at the end of the method.
				if (DialogResult.OK == mydlg.ShowDialog()) {
					
					if (treeView1.SelectedNode.Parent.Name.CompareTo("Subroutine") == 0) {
						
						for (int i = 0; i < SubLadManger.iSubroutineNum; ++i) {
							
							// Unlike the pre-fill search, this match skips the info-area check, so
							// blocks without one are exported too.
							if (treeView1.SelectedNode.Text.CompareTo(SubLadManger.listSubLadLabelName[i]) == 0) {
								
								try {
									
									// 188 covers the version, author and model text at 32 bytes
									// each, the 8-byte label, the 64-byte comment and five 4-byte
									// fields: row count, extend count, start line, end line and
									// code length. The code bytes, the table and label counts,
									// 1024 spare bytes and the 2 CRC bytes follow; variable
									// sections are added later by resizing.
									int commfilesize = 188 + SubLadManger.listSubroutineLdmem[i].Length + 4 + 4 + 1024 + 2;
									byte[] commfile = new byte[commfilesize];
									
									Array.Clear(commfile, 0, commfilesize);
									
									
									// commfilecnt is the write cursor. Fixed-width fields move it
									// by their slot width whatever the text length, so shorter
									// text leaves zero padding from the new or resized array.
									int commfilecnt = 0;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Version);
									
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Author);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										// The model string fills the third 32-byte slot with the
										// same value on every export.
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes("NC300A-MI-A");
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(treeView1.SelectedNode.Text);
										
										// The label and comment are cut to their 8- and 64-byte
										// slots; the cut counts UTF-8 bytes, not characters.
										Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 8));
									}
									
									commfilecnt += 8;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Comment);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
									}
									
									commfilecnt += 64;
									
									// size counts row-comment bytes written since the last resize;
									// size5 is the number of 64-byte row-comment slots.
									int size = 0;
									int size5 = 0;
									bool hasInsertNOP = false;
									
									if ((SubLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										size5 = SubLadManger.listSubLadEndLine[i] - SubLadManger.listSubLadStartLine[i] + 1;
										
									} else {
										//add RET in the file
										size5 = SubLadManger.listSubLadEndLine[i] - SubLadManger.listSubLadStartLine[i] + 1 + 1;
										
										hasInsertNOP = true;
									}
									
									{
										byte[] tmp = System.BitConverter.GetBytes(size5);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									// The stored count includes the inserted slot, but only real
									// lines have comments. The count is lowered back, and the
									// first 64-byte slot is left as zeros and counted toward the
									// pending growth.
									if (hasInsertNOP) {
										
										size5 -= 1;
										
										commfilecnt += 64;
										size += 64;
									}
									
									// Slot j takes the comment of ladder line start+j, looked up
									// by the RowComment table's primary key; a line with no row
									// gets an all-zero slot.
									for (int j = 0; j < size5; ++j) {
										
										string rowcomment = string.Empty;
										
										DataRow drTemp = LDB.Comment.dsRowCmt.Tables["RowComment"].Rows.Find(j + SubLadManger.listSubLadStartLine[i]);
										
										if (drTemp != null) {
											
											rowcomment = drTemp["Comment"].ToString();
										}
										
										{
											byte[] tmp = System.Text.Encoding.UTF8.GetBytes(rowcomment);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
										}
										
										commfilecnt += 64;
										size += 64;
										
										// Writes run ahead of the resizes into the 1024 spare
										// bytes. Whenever 512 or more bytes are pending, the array
										// grows by exactly that amount, so the spare stays ahead
										// of the cursor. Example: eight slots make 512, the array
										// grows by 512 and counting restarts.
										if (size >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + size);
											
											size = 0;
										}
									}
									
									// Adds the bytes still pending, so the array has now grown by
									// exactly the size of the row-comment section.
									Array.Resize(ref commfile, commfile.Length + size);
									
									size = 0;

									// dicExtendInfo is shared by both branches and across exports,
									// so it is emptied before this block's devices are collected.
									dicExtendInfo.Clear();

									for (int j = SubLadManger.listSubLadStartLine[i]; j <= SubLadManger.listSubLadEndLine[i]; ++j) {
										
										// Each line is probed at ten positions, 0 to 45 in steps
										// of 5, for a device name.
										for (int y = 0; y < 50; y += 5) {
											
											string relaytemp = LDB.RelayName(j, y);
											
											if (relaytemp != String.Empty) {
												
												string parameter = relaytemp.Substring(1);
												
												// digitonly is the run of digits right after the
												// first character. A name with no such digits is
												// skipped, and one that ends with that run is added
												// whole. Otherwise it is split after the digits:
												// "A12B7" gives "A12" and "B7".
												string digitonly = new string(parameter.TakeWhile(Char.IsDigit).ToArray());
												
												if (digitonly.Length != 0) {
													
													if (digitonly.Length == parameter.Length) {
														
														addExtendInfoIntoDic(relaytemp);
														
													} else {
														
														addExtendInfoIntoDic(relaytemp.Substring(0, digitonly.Length + 1));
														
														addExtendInfoIntoDic(relaytemp.Substring(digitonly.Length + 1));
														
													}
												}
											}
										}
									}
									
									{
										// The entry count comes first. Each entry then takes 104
										// bytes: the name in 8, the comment in 64 and the symbol
										// in 32.
										byte[] tmp = System.BitConverter.GetBytes(dicExtendInfo.Count);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									int dealcnt = 0;
									
									List<string> keys = dicExtendInfo.Keys.ToList();
									
									// The keys are copied into a list so entries can be written by
									// index; each key comes from the same dictionary, so every
									// lookup finds its value.
									for (int j = 0; j < dicExtendInfo.Count; ++j) {
										
										Relay objtmp;
										
										if (dicExtendInfo.TryGetValue(keys[j], out objtmp)) {
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Name);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt += 8;
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Comment);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
											}
											
											commfilecnt += 64;
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Symbol);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 32));
											}
											
											commfilecnt += 32;
											
											dealcnt += 8 + 64 + 32;
											
											// The same batching as the row comments, in 104-byte
											// steps: five entries make 520 bytes, which triggers a
											// resize of 520.
											if (dealcnt >= 512) {
												Array.Resize(ref commfile, commfile.Length + dealcnt);
												dealcnt = 0;
											}
										}
									}
									
									// Flushes the extend-entry bytes still pending.
									Array.Resize(ref commfile, commfile.Length + dealcnt);
									
									dealcnt = 0;
									
									// When an info block is inserted, the start line is written
									// one lower, so the stored range counts that block as one
									// extra line; the end line is written unchanged.
									if ((SubLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] tmp = System.BitConverter.GetBytes(SubLadManger.listSubLadStartLine[i]);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										
									} else {
										
										byte[] tmp = System.BitConverter.GetBytes(SubLadManger.listSubLadStartLine[i] - 1);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									{
										byte[] tmp = System.BitConverter.GetBytes(SubLadManger.listSubLadEndLine[i]);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									// The new info text uses the same two tags the pre-fill parser
									// looks for, so a later export can read the values back.
									string strNewInfo = "#Version:" + mydlg.Version + "#Author:" + mydlg.Author;
									
									// The code length grows by 50 when the info block is inserted,
									// matching the extra bytes written below.
									if ((SubLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] tmp = System.BitConverter.GetBytes(SubLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									
									} else {
										
										//add NOP and RET info size
										byte[] tmp = System.BitConverter.GetBytes(SubLadManger.listSubroutineLdmem[i].Length + 50);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;

									// With an existing info area, the whole code is copied first.
									// Bytes 1 to 49 are then overwritten from a zeroed 49-byte
									// buffer, so old text is fully replaced and byte 0 is kept. If
									// the encoded text exceeds 49 bytes, the copy throws and the
									// catch reports the failure.
									if ((SubLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] mywritetbl1 = new byte[49];
										
										byte[] tmp = MainData.MLCEncoding.GetBytes(strNewInfo);
										
										Array.Copy(tmp, 0, mywritetbl1, 0, tmp.Length);
										
										Array.Copy(SubLadManger.listSubroutineLdmem[i], 0, commfile, commfilecnt, SubLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(mywritetbl1, 0, commfile, commfilecnt + 1, mywritetbl1.Length);
										
										commfilecnt += SubLadManger.listSubroutineLdmem[i].Length;

									} else {
										
										//add NOP and RET info file
										byte[] mywritetbl1 = new byte[50];
										
										// Without an info area, a new 50-byte block with first
										// byte 0x10 and the text from byte 1 goes ahead of the
										// code. The array grows by 50 because the initial size
										// counted only the code.
										mywritetbl1[0] = 0x10;
										
										byte[] tmp = MainData.MLCEncoding.GetBytes(strNewInfo);
										
										Array.Copy(tmp, 0, mywritetbl1, 1, tmp.Length);
										
										Array.Copy(mywritetbl1, 0, commfile, commfilecnt, mywritetbl1.Length);
										
										commfilecnt += 50;
										
										Array.Resize(ref commfile, commfile.Length + 50);
										
										tmp = System.BitConverter.GetBytes(SubLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(SubLadManger.listSubroutineLdmem[i], 0, commfile, commfilecnt, SubLadManger.listSubroutineLdmem[i].Length);
										
										commfilecnt += SubLadManger.listSubroutineLdmem[i].Length;
									}
									
									
									int tablecnt = 0;
									int tablepending = 0;
									
									List<TblDataStruct> listTblDataTemp = new List<TblDataStruct>();
									
									// Only tables lying wholly inside the block are exported:
									// LadNum at or after the start line, and LadNum plus
									// getLineNum() at or before the end line.
									foreach (TblDataStruct refTemp in MainData.TblDataList) {
										
										TblDataStruct objTemp = refTemp;
										
										if (objTemp.LadNum >= SubLadManger.listSubLadStartLine[i] && objTemp.LadNum + objTemp.getLineNum() <= SubLadManger.listSubLadEndLine[i]) {
											
											listTblDataTemp.Add(objTemp);
											
											tablecnt++;
										}
									}
									
									{
										byte[] tmp = System.BitConverter.GetBytes(tablecnt);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									foreach (TblDataStruct t in listTblDataTemp) {
										
										// The resize check runs before each table is written,
										// which relies on the spare room left by the earlier fixed
										// sizing. A large table gets its room added before it is
										// written. The remainder is added after the loop.
										if (tablepending >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + tablepending);
											tablepending = 0;
										}
										
										int tblbytes = 10 + (t.DVrtFg ? t.ftable.Length * 4 : t.table.Length * 2);
										
										if (tblbytes >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + tblbytes);
											tablepending -= tblbytes;
										}
										
										{
											byte[] tmp = System.BitConverter.GetBytes(t.LadNum);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 4;
										tablepending += 4;
										
										
										{
											byte[] tmp = System.BitConverter.GetBytes(t.InstNum);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 4;
										tablepending += 4;
										
										{
											// The flag is stored as one byte and chooses between
											// 4-byte float and 2-byte ushort values.
											byte[] tmp = System.BitConverter.GetBytes(t.DVrtFg);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt++;
										tablepending++;
										
										if (t.DVrtFg) {
											
											{
												// Four bytes are copied but the cursor moves by one,
												// so the next write covers the other three; the
												// value count keeps one byte in the file, the low
												// byte on a little-endian machine.
												byte[] tmp = System.BitConverter.GetBytes(t.ftable.Length);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt++;
											tablepending++;
											
											foreach (float tblData in t.ftable) {
												
												{
													byte[] tmp = System.BitConverter.GetBytes(tblData);
													
													Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
												}
												
												commfilecnt += 4;
												tablepending += 4;
											}
											
										} else {
											
											{
												// The same one-byte count layout as the float case.
												byte[] tmp = System.BitConverter.GetBytes(t.table.Length);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt++;
											tablepending++;
											
											foreach (ushort tblData in t.table) {
												
												{
													byte[] tmp = System.BitConverter.GetBytes(tblData);
													
													Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
												}
												
												commfilecnt += 2;
												tablepending += 2;
											}
										}
									}
									
									// Adds the table bytes still pending.
									Array.Resize(ref commfile, commfile.Length + tablepending);
									tablepending = 0;
									
									List<LabelInfo> listlabelinfo = new List<LabelInfo>();
									
									// The label search starts two lines after the block start. It
									// keeps only CallLabeLineMatch results that begin with "P" and
									// records each with its line number.
									for (int j = SubLadManger.listSubLadStartLine[i] + 1 + 1; j <= SubLadManger.listSubLadEndLine[i]; ++j) {
										
										string strTemp = LDB.CallLabeLineMatch(j);
										
										if (strTemp != string.Empty && strTemp.Substring(0, 1).CompareTo("P") == 0) {
											
											LabelInfo objTemp = new LabelInfo();
											
											objTemp.Name = strTemp;
											
											objTemp.Line = j;
											
											listlabelinfo.Add(objTemp);
										}
									}
									
									int listlabelinfonum = listlabelinfo.Count;
									
									{
										byte[] tmp = System.BitConverter.GetBytes(listlabelinfonum);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									int labelpending = 0;
									
									for (int j = 0; j < listlabelinfonum; ++j) {
										
										{
											// Each label entry is 76 bytes: the name in 8, the
											// line number in 4 and the device comment in 64.
											byte[] tmp = System.Text.Encoding.UTF8.GetBytes(listlabelinfo[j].Name);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 8;
										
										{
											byte[] tmp = System.BitConverter.GetBytes(listlabelinfo[j].Line);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 4;
										
										{
											byte[] tmp = System.Text.Encoding.UTF8.GetBytes(LDB.Comment.GetDeviceComment(listlabelinfo[j].Name));
											
											Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
										}
										
										commfilecnt += 64;
										
										labelpending += 8 + 4 + 64;
										
										// This batch grows only on strictly more than 512 bytes:
										// six entries make 456, and seven make 532, which triggers
										// the resize.
										if (labelpending > 512) {
											
											Array.Resize(ref commfile, commfile.Length + labelpending);
											labelpending = 0;
										}
									}
									
									Array.Resize(ref commfile, commfile.Length + labelpending);
									// Each variable section has been matched by a resize, so
									// skipping the 1024 spare bytes puts the cursor on the array's
									// last two bytes. Example, leaving the variable sections
									// aside: 200 code bytes with an existing info area give a
									// 1422-byte array, and the cursor goes from 396 to 1420.
									commfilecnt += 1024;
									
									{
										// The CRC runs over the whole array while its last two
										// bytes are still zero; the first two bytes of the result
										// then fill them.
										byte[] tmp = System.BitConverter.GetBytes(CRC_Check(commfile, (uint)commfile.Length));
										
										Array.Copy(tmp, 0, commfile, commfilecnt, 2);
									}
									
									SaveFileDialog mysavedlg = new SaveFileDialog();
									
									mysavedlg.Filter = "MLC Subroutine Files | *.sbd";
									
									// Cancelling the save dialog skips the write but still
									// releases the subroutine dialog below.
									if (mysavedlg.ShowDialog() == DialogResult.OK) {
										
										File.WriteAllBytes(mysavedlg.FileName, commfile);
									}
									
									if (!mydlg.IsDisposed) {
										
										mydlg.Dispose();
										
										// A forced collection follows each disposal, here and on
										// the other exit paths.
										GC.Collect();
									}
									
								} catch {
									
									// Any exception from building or writing the file lands here;
									// the dialog is released before the message is shown.
									if (!mydlg.IsDisposed) {
										
										mydlg.Dispose();
										
										GC.Collect();
									}
									
									MessageBox.Show(MainData.rmLang.GetString("ExportFail"));
								}
								
								// Stops at the first matching label, whether that export succeeded
								// or failed.
								break;
							}
						}
						
					} else if (treeView1.SelectedNode.Parent.Name.CompareTo("Interrupt") == 0) {
						
						// Builds the same layout, model string and file extension as the
						// subroutine branch, reading InterruptLadManger's lists instead.
						for (int i = 0; i < InterruptLadManger.iSubroutineNum; ++i) {
							
							if (treeView1.SelectedNode.Text.CompareTo(InterruptLadManger.listSubLadLabelName[i]) == 0) {
								
								try {
									
									// The same fixed sizing as the subroutine branch, based on
									// this interrupt block's code length.
									int commfilesize = 188 + InterruptLadManger.listSubroutineLdmem[i].Length + 4 + 4 + 1024 + 2;
									byte[] commfile = new byte[commfilesize];
									
									Array.Clear(commfile, 0, commfilesize);
									
									
									int commfilecnt = 0;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Version);
									
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Author);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes("NC300A-MI-A");
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 32;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(treeView1.SelectedNode.Text);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 8));
									}
									
									commfilecnt += 8;
									
									{
										byte[] tmp = System.Text.Encoding.UTF8.GetBytes(mydlg.Comment);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
									}
									
									commfilecnt += 64;
									
									int size = 0;
									int size5 = 0;
									bool hasInsertNOP = false;
									
									if ((InterruptLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										size5 = InterruptLadManger.listSubLadEndLine[i] - InterruptLadManger.listSubLadStartLine[i] + 1;
										
									} else {
										//add RET in the file
										size5 = InterruptLadManger.listSubLadEndLine[i] - InterruptLadManger.listSubLadStartLine[i] + 1 + 1;
										
										hasInsertNOP = true;
									}
									
									{
										byte[] tmp = System.BitConverter.GetBytes(size5);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									// As above, the inserted info block's comment slot is counted
									// in the stored row count but left blank.
									if (hasInsertNOP) {
										
										size5 -= 1;
										
										commfilecnt += 64;
										size += 64;
									}
									
									for (int j = 0; j < size5; ++j) {
										
										string rowcomment = string.Empty;
										
										DataRow drTemp = LDB.Comment.dsRowCmt.Tables["RowComment"].Rows.Find(j + InterruptLadManger.listSubLadStartLine[i]);
										
										if (drTemp != null) {
											
											rowcomment = drTemp["Comment"].ToString();
										}
										
										{
											byte[] tmp = System.Text.Encoding.UTF8.GetBytes(rowcomment);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
										}
										
										commfilecnt += 64;
										size += 64;
										
										if (size >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + size);
											
											size = 0;
										}
									}
									
									Array.Resize(ref commfile, commfile.Length + size);
									
									size = 0;

									dicExtendInfo.Clear();

									// The device scan mirrors the subroutine branch and refills
									// the shared dictionary with this block's names.
									for (int j = InterruptLadManger.listSubLadStartLine[i]; j <= InterruptLadManger.listSubLadEndLine[i]; ++j) {
										
										for (int y = 0; y < 50; y += 5) {
											
											string relaytemp = LDB.RelayName(j, y);
											
											if (relaytemp != String.Empty) {
												
												string parameter = relaytemp.Substring(1);
												
												string digitonly = new string(parameter.TakeWhile(Char.IsDigit).ToArray());
												
												if (digitonly.Length != 0) {
													
													if (digitonly.Length == parameter.Length) {
														
														addExtendInfoIntoDic(relaytemp);
														
													} else {
														
														addExtendInfoIntoDic(relaytemp.Substring(0, digitonly.Length + 1));
														
														addExtendInfoIntoDic(relaytemp.Substring(digitonly.Length + 1));
														
													}
												}
											}
										}
									}
									
									{
										byte[] tmp = System.BitConverter.GetBytes(dicExtendInfo.Count);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									int dealcnt = 0;
									
									List<string> keys = dicExtendInfo.Keys.ToList();
									
									for (int j = 0; j < dicExtendInfo.Count; ++j) {
										
										Relay objtmp;
										
										if (dicExtendInfo.TryGetValue(keys[j], out objtmp)) {
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Name);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt += 8;
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Comment);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
											}
											
											commfilecnt += 64;
											
											{
												byte[] tmp = System.Text.Encoding.UTF8.GetBytes(objtmp.Symbol);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 32));
											}
											
											commfilecnt += 32;
											
											dealcnt += 8 + 64 + 32;
											
											if (dealcnt >= 512) {
												Array.Resize(ref commfile, commfile.Length + dealcnt);
												dealcnt = 0;
											}
										}
									}
									
									Array.Resize(ref commfile, commfile.Length + dealcnt);
									
									dealcnt = 0;
									
									// The start line moves back by one only when the info block is
									// inserted.
									if ((InterruptLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubLadStartLine[i]);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										
									} else {
										
										byte[] tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubLadStartLine[i] - 1);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									{
										byte[] tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubLadEndLine[i]);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									string strNewInfo = "#Version:" + mydlg.Version + "#Author:" + mydlg.Author;
									
									if ((InterruptLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									
									} else {
										
										//add NOP and RET info size
										byte[] tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubroutineLdmem[i].Length + 50);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;

									// The info area is overwritten in place, or a new 50-byte
									// block is written ahead of the code, exactly as in the
									// subroutine branch.
									if ((InterruptLadManger.listSubroutineLdmem[i][0] & 0xf0) == 0x10) {
										
										byte[] mywritetbl1 = new byte[49];
										
										byte[] tmp = MainData.MLCEncoding.GetBytes(strNewInfo);
										
										Array.Copy(tmp, 0, mywritetbl1, 0, tmp.Length);
										
										Array.Copy(InterruptLadManger.listSubroutineLdmem[i], 0, commfile, commfilecnt, InterruptLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(mywritetbl1, 0, commfile, commfilecnt + 1, mywritetbl1.Length);
										
										commfilecnt += InterruptLadManger.listSubroutineLdmem[i].Length;

									} else {
										
										//add NOP and RET info file
										byte[] mywritetbl1 = new byte[50];
										
										mywritetbl1[0] = 0x10;
										
										byte[] tmp = MainData.MLCEncoding.GetBytes(strNewInfo);
										
										Array.Copy(tmp, 0, mywritetbl1, 1, tmp.Length);
										
										Array.Copy(mywritetbl1, 0, commfile, commfilecnt, mywritetbl1.Length);
										
										commfilecnt += 50;
										
										Array.Resize(ref commfile, commfile.Length + 50);
										
										tmp = System.BitConverter.GetBytes(InterruptLadManger.listSubroutineLdmem[i].Length);
										
										Array.Copy(InterruptLadManger.listSubroutineLdmem[i], 0, commfile, commfilecnt, InterruptLadManger.listSubroutineLdmem[i].Length);
										
										commfilecnt += InterruptLadManger.listSubroutineLdmem[i].Length;
									}
									
									
									int tablecnt = 0;
									int tablepending = 0;
									
									List<TblDataStruct> listTblDataTemp = new List<TblDataStruct>();
									
									foreach (TblDataStruct refTemp in MainData.TblDataList) {
										
										TblDataStruct objTemp = refTemp;
										
										// The same containment test keeps only tables that lie
										// wholly inside the interrupt block.
										if (objTemp.LadNum >= InterruptLadManger.listSubLadStartLine[i] && objTemp.LadNum + objTemp.getLineNum() <= InterruptLadManger.listSubLadEndLine[i]) {
											
											listTblDataTemp.Add(objTemp);
											
											tablecnt++;
										}
									}
									
									{
										byte[] tmp = System.BitConverter.GetBytes(tablecnt);
										
										Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
									}
									
									commfilecnt += 4;
									
									foreach (TblDataStruct t in listTblDataTemp) {
										
										// This batching and the up-front room for large entries
										// follow the rules commented in the subroutine branch.
										if (tablepending >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + tablepending);
											tablepending = 0;
										}
										
										int tblbytes = 10 + (t.DVrtFg ? t.ftable.Length * 4 : t.table.Length * 2);
										
										if (tblbytes >= 512) {
											
											Array.Resize(ref commfile, commfile.Length + tblbytes);
											tablepending -= tblbytes;
										}
										
										{
											byte[] tmp = System.BitConverter.GetBytes(t.LadNum);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 4;
										tablepending += 4;
										
										
										{
											byte[] tmp = System.BitConverter.GetBytes(t.InstNum);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt += 4;
										tablepending += 4;
										
										{
											byte[] tmp = System.BitConverter.GetBytes(t.DVrtFg);
											
											Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
										}
										
										commfilecnt++;
										tablepending++;
										
										if (t.DVrtFg) {
											
											{
												byte[] tmp = System.BitConverter.GetBytes(t.ftable.Length);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt++;
											tablepending++;
											
											foreach (float tblData in t.ftable) {
												
												{
													byte[] tmp = System.BitConverter.GetBytes(tblData);
													
													Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
												}
												
												commfilecnt += 4;
												tablepending += 4;
											}
											
										} else {
											
											{
												byte[] tmp = System.BitConverter.GetBytes(t.table.Length);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt++;
											tablepending++;
											
											foreach (ushort tblData in t.table) {
												
												{
													byte[] tmp = System.BitConverter.GetBytes(tblData);
													
													Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
												}
												
												commfilecnt += 2;
												tablepending += 2;
											}
										}
									}
									
									Array.Resize(ref commfile, commfile.Length + tablepending);
									tablepending = 0;
									
									{
										List<LabelInfo> listlabelinfo = new List<LabelInfo>();
										
										// Labels are again gathered from two lines past the start;
										// the nested blocks here only limit variable scope.
										for (int j = InterruptLadManger.listSubLadStartLine[i] + 1 + 1; j <= InterruptLadManger.listSubLadEndLine[i]; ++j) {
											
											string strTemp = LDB.CallLabeLineMatch(j);
											
											if (strTemp != string.Empty && strTemp.Substring(0, 1).CompareTo("P") == 0) {
												
												LabelInfo objTemp = new LabelInfo();
												
												objTemp.Name = strTemp;
												
												objTemp.Line = j;
												
												listlabelinfo.Add(objTemp);
											}
										}
										
										{
											int listlabelinfonum = listlabelinfo.Count;
											
											{
												byte[] tmp = System.BitConverter.GetBytes(listlabelinfonum);
												
												Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
											}
											
											commfilecnt += 4;
											
											{
												int labelpending =0;
												
												for (int j = 0; j < listlabelinfonum; ++j) {
													
													{
														byte[] tmp = System.Text.Encoding.UTF8.GetBytes(listlabelinfo[j].Name);
														
														Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
													}
													
													commfilecnt += 8;
													
													{
														byte[] tmp = System.BitConverter.GetBytes(listlabelinfo[j].Line);
														
														Array.Copy(tmp, 0, commfile, commfilecnt, tmp.Length);
													}
													
													commfilecnt += 4;
													
													{
														byte[] tmp = System.Text.Encoding.UTF8.GetBytes(LDB.Comment.GetDeviceComment(listlabelinfo[j].Name));
														
														Array.Copy(tmp, 0, commfile, commfilecnt, Math.Min(tmp.Length, 64));
													}
													
													commfilecnt += 64;
													
													labelpending += 8 + 4 + 64;
													
													if (labelpending > 512) {
														
														Array.Resize(ref commfile, commfile.Length + labelpending);
														labelpending = 0;
													}
												}
												
												// Flushes the label bytes still pending, so the
												// array length again equals the fixed size plus all
												// variable sections.
												Array.Resize(ref commfile, commfile.Length + labelpending);
											}
										}
									}
									
									// The spare skip comes after the nested label blocks, and the
									// cursor again lands on the last two bytes for the CRC.
									commfilecnt += 1024;
									
									{
										byte[] tmp = System.BitConverter.GetBytes(CRC_Check(commfile, (uint)commfile.Length));
										
										Array.Copy(tmp, 0, commfile, commfilecnt, 2);
									}
									
									SaveFileDialog mysavedlg = new SaveFileDialog();
									
									mysavedlg.Filter = "MLC Subroutine Files | *.sbd";
									
									if (mysavedlg.ShowDialog() == DialogResult.OK) {
										
										File.WriteAllBytes(mysavedlg.FileName, commfile);
									}
									
									if (!mydlg.IsDisposed) {
										
										mydlg.Dispose();
										
										GC.Collect();
									}
									
								} catch {
									
									if (!mydlg.IsDisposed) {
										
										mydlg.Dispose();
										
										GC.Collect();
									}
									
									MessageBox.Show(MainData.rmLang.GetString("ExportFail"));
								}
								
								// As in the subroutine branch, only the first interrupt with the
								// matching label is exported.
								break;
							}
						}
					}
				}
				
				// Reached after both branches and after a cancelled dialog; the IsDisposed check
				// skips disposal where a branch has already released the dialog.
				if (!mydlg.IsDisposed) {
					
					mydlg.Dispose();
					
					GC.Collect();
				}
			}
		}
		
		#endregion
	}
}
