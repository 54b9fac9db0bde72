/*
 * Holds the comments of a ladder program in two DataSets. dsRowCmt has one RowComment table keyed
 * by row number. dsDevCmt has one table per type in DeviceCommentType, each filled with every
 * valid device name from the DeviceCollection given to the constructor. The constructor builds
 * both sets, so the tables exist before any lookup. Lookups pick a device table by the first
 * character of the device name and filter it with DataTable.Select, while the row methods keep the
 * Row keys in step with rows being added, inserted and deleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace MLCEditor
{
	[Serializable]
	public class CommentCollection
	{
		
		#region =============================変数=============================
		private DeviceCollection Device;
		
		public DataSet dsRowCmt; // 行間コメントテーブルセット
		public DataSet dsDevCmt; // デバイスコメントテーブルセット
		
		/// <summary>
		/// This order is the order in which CreateDevCmtDataSet adds the tables to dsDevCmt.
		/// </summary>
		private TDevType[] DeviceCommentType = {TDevType.X, TDevType.Y, TDevType.M, TDevType.A, TDevType.T, TDevType.C, TDevType.D, TDevType.P, TDevType.I};
		
		#region =============================コンストラクタ／デストラクタ=============================
		public CommentCollection(DeviceCollection devCollect) //コンストラクタ
		{
			// Device has to be assigned before CreateCommentCollection runs, because building the
			// tables reads its type names and number ranges.
			Device = devCollect;
			
			dsRowCmt = new DataSet("ROWCMTDB");
			dsDevCmt = new DataSet("DEVCMTDB");
			CreateCommentCollection();
		}
		~CommentCollection() //デストラクタ
		{
			Device = null;
			
			dsRowCmt.Clear();
			dsRowCmt.Dispose();
			dsRowCmt = null;
			dsDevCmt.Clear();
			dsDevCmt.Dispose();
			dsDevCmt = null;
		}
		#endregion
		#endregion
		
		#region =============================テーブルセット作成関数=============================
		private void CreateCommentCollection() //テーブルセット作成
		{
			//デバイスコメントテーブルセット作成
			CreateDevCmtDataSet();

			//行間コメントテーブルセット作成
			CreateRowCmtDataSet();
		}
		
		/// <summary>
		/// 行間コメントテーブルセット作成
		/// </summary>
		private void CreateRowCmtDataSet()
		{
			DataTable dt = new DataTable("RowComment");
			dsRowCmt.Tables.Add(dt);
			// Row is the primary key, so each row number appears at most once. A comment longer
			// than 64 characters throws on assignment.
			DataColumn Row = dt.Columns.Add("Row", typeof(int));
			
			DataColumn Comment = dt.Columns.Add("Comment", typeof(string));
			Comment.AllowDBNull = true;
			Comment.DefaultValue = "";
			Comment.MaxLength = 64;

			dt.PrimaryKey = new DataColumn[] {Row};
		}
		
		/// <summary>
		/// 行間コメントコレクションセットの行数を修正する
		/// </summary>
		/// <param name="RowCount">ラダーの行数</param>
		public void ReviseRowCmtDataSet(int RowCount)
		{
			DataTable dt = dsRowCmt.Tables["RowComment"];
			
			// Grows or shrinks the table to RowCount, assuming Row keys run 0..Count-1. For
			// example, 3 rows with RowCount 5 adds Row 3 and Row 4 with empty comments, while
			// shrinking drops rows and their comments from the end.
			if (RowCount > dt.Rows.Count) {
				int before = dt.Rows.Count;
				int num = (int)RowCount - dt.Rows.Count;
				
				// 行の追加
				for (int cnt = 0; cnt < num; cnt++) {
					dt.Rows.Add(new object[] {before + cnt, string.Empty});
				}
			} else if (RowCount < dt.Rows.Count) {
				int num = dt.Rows.Count - RowCount;
				
				// 行の削除
				for (int cnt = 0; cnt < num; cnt++) {
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
		}
		
		/// <summary>
		/// 行間コメントコレクションセットに行を追加する関数
		/// </summary>
		/// <param name="RowNum">追加する行数</param>
		public void AddRowCmtDataSet(uint RowNum)
		{
			DataTable dt = dsRowCmt.Tables["RowComment"];
			int before = dt.Rows.Count;

			// 行の追加
			for (int cnt = 0; cnt < RowNum; cnt++) {
				dt.Rows.Add(new object[] {before + cnt, string.Empty});
			}
			// AcceptChanges marks the new rows as unchanged, whereas ReviseRowCmtDataSet leaves
			// its added rows in the Added state.
			dt.AcceptChanges();
		}
		
		/// <summary>
		/// 行間コメントテーブルセットに行を挿入する
		/// </summary>
		/// <param name="line">挿入するライン</param>
		/// <param name="num">挿入する数</param>
		public void InsertRowCmtDataSet(int line, int num)
		{
			// ライン後のコメント更新
			for (int cnt = dsRowCmt.Tables["RowComment"].Rows.Count - 1; cnt >= line; cnt--) {
				DataRow myRow = dsRowCmt.Tables["RowComment"].Rows[cnt];
				myRow["Row"] = Convert.ToInt32(myRow["Row"]) + num;
			}
			
			// コメント挿入
			for (int cnt = 0; cnt < num; cnt++) {
				DataRow myRow = dsRowCmt.Tables["RowComment"].NewRow();
				myRow["Row"] = line + cnt;
				myRow["Comment"] = "";
				// Contains checks the primary key, so an existing row number is never duplicated.
				// InsertAt keeps position and Row aligned.
				if (!dsRowCmt.Tables["RowComment"].Rows.Contains(line + cnt)) {
					dsRowCmt.Tables["RowComment"].Rows.InsertAt(myRow, line + cnt);
				}
			}
		}
		
		/// <summary>
		/// 行間コメントテーブルセットの行を削除する
		/// </summary>
		/// <param name="line">削除するライン</param>
		/// <param name="num">削除する数</param>
		public void DeleteRowCmtDataSet(int line, int num)
		{
			// コメント削除
			for (int cnt = 0; cnt < num; cnt++) {
				if (dsRowCmt.Tables["RowComment"].Rows.Contains(line + cnt)) {
					dsRowCmt.Tables["RowComment"].Rows.RemoveAt(line);
				}
			}
			
			// 残りのコメントの更新
			for (int cnt = line; cnt < dsRowCmt.Tables["RowComment"].Rows.Count; cnt++) {
				DataRow myRow = dsRowCmt.Tables["RowComment"].Rows[cnt];
				myRow["Row"] = Convert.ToInt32(myRow["Row"]) - num;
			}
		}
		
		/// <summary>
		/// 行間コメントテーブルからすべてのレコードを選択する
		/// </summary>
		/// <param name="selectcmd">抽出条件</param>
		/// <returns>抽出後コレクションのリスト</returns>
		public List<DataRow> RowCmtDataTableSelectAll(string selectcmd) {
			List<DataRow> List = new List<DataRow>();
			// selectcmd is a DataTable.Select filter expression passed through as given. An empty
			// string returns every row.
			foreach (DataRow D in dsRowCmt.Tables["RowComment"].Select(selectcmd)) {
				List.Add(D);
			}
			return List;
		}
		
		/// <summary>
		/// デバイスコメントテーブルからすべてのレコードを選択する
		/// </summary>
		/// <param name="selectcmd">抽出条件</param>
		/// <returns>抽出後コレクションのリスト</returns>
		public List<DataRow> DevCmtDataTableSelectAll(string selectcmd) {
			List<DataRow> List = new List<DataRow>();
			foreach (TDevType type in DeviceCommentType) {
				// Matches are concatenated table by table, in DeviceCommentType order.
				foreach (DataRow D in dsDevCmt.Tables[(int)type].Select(selectcmd)) {
					List.Add(D);
				}
			}
			return List;
		}
		
		/// <summary>
		/// テーブルセットのデータを検索して返却する
		/// </summary>
		/// <param name="table">テーブルセット名</param>
		/// <param name="selectcmd">抽出条件</param>
		public DataRow[] DataTableSelect(string table, string selectcmd) {
			// table has to name a table that exists in dsDevCmt.
			return dsDevCmt.Tables[table].Select(selectcmd);
		}
		#endregion
		
		#region =============================各種コメント取得／セット関数=============================
		/// <summary>
		/// 抽出条件の文字列リテラル用にシングルクォートをエスケープする
		/// </summary>
		private static string EscapeFilter(string value) {
			// Doubling each quote lets a value sit inside a quoted filter literal. For example,
			// a'b becomes a''b.
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// デバイスの別名を表示する
		/// </summary>
		/// <param name="DevName">デバイス名</param>
		public bool ShowUserDefineName(ref string DevName) {
			// DevName is replaced only when a non-empty symbol exists. The method returns true
			// whenever the device row exists, even if it has no symbol, and false when the first
			// character matches no table or no row matches.
			if (!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName='" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						string Symbol = cmt[0]["Symbol"].ToString();
						if (!string.IsNullOrEmpty(Symbol)) {
							DevName = Symbol;
						}
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// 指定したデバイス名に別名が設定されているか調べる
		/// </summary>
		public bool IsSetUserDefineName(ref string DevName) {
			// Unlike ShowUserDefineName, every false return here also clears DevName to an empty
			// string.
			if (!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName='" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						string Symbol = cmt[0]["Symbol"].ToString();
						if (!string.IsNullOrEmpty(Symbol)) {
							DevName = Symbol;
							return true;
						} else {
							DevName = string.Empty;
							return false;
						}
					}
				}
			}
			DevName = string.Empty;
			return false;
		}
		
		/// <summary>
		/// 指定デバイスの別名を得る
		/// </summary>
		/// <param name="DevName">デバイス名</param>
		public string GetUserDefineName(string DevName) {
			// An unknown device and a device with no symbol both return an empty string.
			if (!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName= '" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						return cmt[0]["Symbol"].ToString();
					}
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// 指定デバイスに別名を設定する
		/// </summary>
		/// <param name="DevName">デバイス名</param>
		/// <param name="Symbol">別名</param>
		public void SetUserDefineName(string DevName, string Symbol) {
			// Unknown device names are silently ignored and no row is created. A symbol longer
			// than 20 characters throws on assignment.
			if (!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName='" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						cmt[0]["Symbol"] = Symbol;
					}
				}
			}
		}

		/// <summary>
		/// 別名がセットされている物からデバイス名を取得する
		/// </summary>
		/// <param name="SymName">チェックシンボル名</param>
		/// <returns>一致したデバイス名のコレクション</returns>
		public List<string> GetDevNameformUserDefineName(string SymName) {
			List<string> DevName = new List<string>();
			
			if (!string.IsNullOrEmpty(SymName)) {
				foreach (TDevType type in DeviceCommentType) {
					// Every device table is searched. Symbol is not unique, so several devices can
					// share one symbol and all of them are returned.
					DataTable dt = dsDevCmt.Tables[Device.DeviceType[(int)type]];
					if (dt != null) {
						DataRow[] cmt = dt.Select("Symbol='" + EscapeFilter(SymName) + "'");
						for (int i = 0; i < cmt.Length; i++) {
							DevName.Add(cmt[i]["DevName"].ToString());
						}
					}
				}
			}
			
			return DevName;
		}
		
		
		/// <summary>
		/// 指定デバイスのコメントを取得する
		/// </summary>
		/// <param name="DevName">デバイス名</param>
		public string GetDeviceComment(string DevName) {
			// Like GetUserDefineName, this returns an empty string for both an unknown device and
			// an empty comment.
			if (!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName= '" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						return cmt[0]["Comment"].ToString();
					}
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// 指定デバイスにコメントを設定する
		/// </summary>
		/// <param name="DevName">デバイス名</param>
		/// <param name="Comment">コメント</param>
		public void SetDeviceComment(string DevName, string Comment) {
			// Only existing rows are updated, so names outside the prefilled ranges are ignored.
			if(!string.IsNullOrEmpty(DevName)) {
				DataTable dt = dsDevCmt.Tables[DevName[0].ToString()];
				if (dt != null) {
					DataRow[] cmt = dt.Select("DevName='" + EscapeFilter(DevName) + "'");
					if (cmt.Length != 0) {
						cmt[0]["Comment"] = Comment;
					}
				}
			}
		}
		
		/// <summary>
		/// デバイスコメントテーブルセット作成
		/// </summary>
		private void CreateDevCmtDataSet()
		{
			// Each table is named by Device.DeviceType, with DevName as a unique, non-null primary
			// key. Rows are added for every number in min..max that isCorrectDevNum accepts.
			foreach (TDevType type in DeviceCommentType) {
				DataTable dt = new DataTable(Device.DeviceType[(int)type]);
				dsDevCmt.Tables.Add(dt);
				
				DataColumn DevName = dt.Columns.Add("DevName", typeof(string));
				DevName.AllowDBNull = false;
				DevName.Unique = true;
				
				DataColumn Symbol = dt.Columns.Add("Symbol", typeof(string));
				Symbol.AllowDBNull = true;
				Symbol.DefaultValue = "";
				Symbol.MaxLength = 20;
				
				DataColumn Comment = dt.Columns.Add("Comment", typeof(string));
				Comment.AllowDBNull = true;
				Comment.DefaultValue = "";
				
				dt.PrimaryKey = new DataColumn[] {DevName};

				for (int i = Device.minDeviceValue(type); i <= Device.maxDeviceValue(type); i++) {
					if (Device.isCorrectDevNum(type, i)) {
						string devstr;
						if (type == TDevType.I) {
							devstr = Device.ConvertLabelI(Device.DeviceType[(int)type] + i, 1);
						} else {
							devstr = Device.DeviceType[(int)type] + i;
						}
						// Only DevName and Symbol are given here, and Comment takes its default of
						// an empty string.
						dt.Rows.Add(new object[] {devstr, string.Empty});
					}
				}
			}
		}
		#endregion
		
		#region =============================コメント繁体字／簡体字変更処理=============================
		/// <summary>
		/// 繁体字／簡体字変換
		/// </summary>
		/// <param name="isTraditional">繁体字ならtrue、簡体字ならfalse</param>
		public void changeCommentBetweenTraAndSim(bool isTraditional)
		{
			// デバイスコメント変換
			foreach (DataTable dt in dsDevCmt.Tables) {
				// Only non-empty comments are converted, and symbols and device names are left
				// untouched. Both tables are converted the same way.
				foreach (DataRow myRow in dt.Rows) {
					if (!string.IsNullOrEmpty(myRow["Comment"].ToString())) {
						if (isTraditional) {
							myRow["Comment"] = Strings.StrConv(myRow["Comment"].ToString(), VbStrConv.TraditionalChinese, 9);
						} else {
							myRow["Comment"] = Strings.StrConv(myRow["Comment"].ToString(), VbStrConv.SimplifiedChinese, 9);
						}
					}
				}
			}
			
			// ローコメント変換
			foreach (DataTable dt in dsRowCmt.Tables) {
				foreach (DataRow myRow in dt.Rows) {
					if (!string.IsNullOrEmpty(myRow["Comment"].ToString())) {
						if (isTraditional) {
							myRow["Comment"] = Strings.StrConv(myRow["Comment"].ToString(), VbStrConv.TraditionalChinese, 9);
						} else {
							myRow["Comment"] = Strings.StrConv(myRow["Comment"].ToString(), VbStrConv.SimplifiedChinese, 9);
						}
					}
				}
			}
			
			// フラグ変更
			MainData.DataChangeFg = true;
		}
		#endregion
	}
}
