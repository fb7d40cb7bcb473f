/*
 * Holds the database connection string and hands out opened connections, typed command parameters
 * and paged queries. Access has no LIMIT, so PrepareSql pages by nesting three SELECTs. The inner
 * TOP takes the first (PageIndex+1)*RowsInPage rows in the requested order. The middle TOP takes
 * the last rows of those by running in the reversed order, and the outer SELECT restores the
 * requested order. TotalCount must already be set before PrepareSql is called, because the page's
 * row count is derived from it.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System;
	using System.IO;
	using System.Data.OleDb;
	using System.Windows.Forms;

	/// <summary>
	/// 数据库工具类，提供连接字符串、连接、参数和分页SQL。
	/// </summary>
	public class DBUtil
	{
		#region 常量
		/// <summary>
		/// 无效值，所有整数字段和查询条件的未设定值
		/// </summary>
		public const int INVALID_ID = -1;
		#endregion

		#region 连接
		/// <summary>
		/// ConnectionStr can replace this. GetOleDbConnection reads it on every call, so a change
		/// affects only connections opened afterwards.
		/// </summary>
		private static string sConnectionStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(Application.StartupPath, "WordByLoca.mdb");

		/// <summary>
		/// 数据库连接字符串，数据库文件在程序所在的目录下
		/// </summary>
		public static string ConnectionStr
		{
			get{return sConnectionStr;}
			set{sConnectionStr = value;}
		}

		/// <summary>
		/// 得到已打开的数据库连接
		/// </summary>
		/// <returns></returns>
		public static OleDbConnection GetOleDbConnection()
		{
			// The connection comes back already open, and the caller owns it and must close it, as
			// the tests do after committing or rolling back.
			OleDbConnection conn = new OleDbConnection(ConnectionStr);
			conn.Open();
			return conn;
		}
		#endregion

		#region 参数
		/// <summary>
		/// 生成SQL参数
		/// </summary>
		/// <param name="sName">参数名</param>
		/// <param name="oledbType">参数类型</param>
		/// <param name="iSize">参数长度</param>
		/// <param name="oValue">参数值</param>
		/// <returns></returns>
		public static OleDbParameter PrepareParameter(string sName, OleDbType oledbType, int iSize, object oValue)
		{
			OleDbParameter oledbParameter = new OleDbParameter(sName, oledbType, iSize);
			oledbParameter.Value = oValue;
			return oledbParameter;
		}
		#endregion

		#region 分页
		/// <summary>
		/// 生成取得一页数据的SQL(Access没有LIMIT,用嵌套的TOP实现)
		/// sSql只出现一次，所以参数数组与统计总数的SQL相同
		/// </summary>
		/// <param name="pageInfo">分页参数,TotalCount已经计算</param>
		/// <param name="orderParams">排序参数,为null时按主键升序</param>
		/// <param name="sSql">查询SQL</param>
		/// <returns></returns>
		public static string PrepareSql(PagingHelper pageInfo, OrderByParams orderParams, string sSql)
		{
			// A null order, or one that is only blanks, falls back to ascending on CurPrimaryID,
			// so the reversal below always has columns to work on. The parsing expects the text to
			// start with " Order By " and each column to end in " Asc" or " Desc", as
			// OrderByParams writes it.
			string sOrder = (orderParams == null || orderParams.ToString().Trim().Length == 0) ? new OrderByParams(pageInfo.CurPrimaryID).ToString() : orderParams.ToString();
			//反向排序:Asc与Desc互换
			string[] arrColumns = sOrder.Substring(" Order By ".Length).Split(',');
			for(int i=0;i<arrColumns.Length;i++)
			{
				// Worked example: " Order By A Asc,B Desc" splits into "A Asc" and "B Desc", which
				// become "A Desc" and "B Asc". Anything not ending in " Asc" is assumed to end in
				// " Desc".
				arrColumns[i] = arrColumns[i].EndsWith(" Asc") ? arrColumns[i].Substring(0, arrColumns[i].Length - 4) + " Desc" : arrColumns[i].Substring(0, arrColumns[i].Length - 5) + " Asc";
			}
			string sReverseOrder = " Order By " + String.Join(",", arrColumns);

			//前(PageIndex+1)*RowsInPage条中的最后一页,最后一页只有剩下的记录
			int iTop = (pageInfo.PageIndex + 1) * pageInfo.RowsInPage;
			// Example with 2 rows per page, TotalCount 5 and PageIndex 2: iTop = 6 and iRows =
			// min(2, 5 - 4) = 1, so only the fifth row comes back. Without the cap, the middle TOP
			// would take 2 rows and repeat row 4 on the last page.
			int iRows = Math.Min(pageInfo.RowsInPage, pageInfo.TotalCount - pageInfo.PageIndex * pageInfo.RowsInPage);
			return "Select * From (Select Top " + iRows + " * From (Select Top " + iTop + " * From (" + sSql + ")" + sOrder + ")" + sReverseOrder + ")" + sOrder;
		}
		#endregion
	}
}
