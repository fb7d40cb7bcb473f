/*
 * Holds state for building paged, sorted queries. PagingHelper only stores a page index, rows per
 * page, total and page counts, and a key column name; it does no arithmetic among them, so callers
 * must keep TotalCount and PageCount consistent. OrderByParams collects column and direction pairs
 * and renders them as an ORDER BY clause through ToString.
 */
using System;
using System.Text;
using System.Data.SqlClient;


namespace WordByLocaAccessPerson.ClassLib
{
	public class PagingHelper
	{
		private int    iTotalCount;
		private int    iPageCount;
		private int    iPageIndex;
		private int    iRowsInPage; 

		/// <summary>
		/// The key column name stays "ID" until a caller sets CurPrimaryID.
		/// </summary>
		private string sCurPrimaryID = "ID";

		public PagingHelper( int iPageIndex,int iRowsInPage )
		{
			this.iPageIndex  = iPageIndex;
			this.iRowsInPage = iRowsInPage;
		}
		/// <summary>
		/// PageIndex is left at 0 here and in the parameterless constructor, which also sets 10
		/// rows per page.
		/// </summary>
		public PagingHelper( int iRowsInPage )
		{
			this.iRowsInPage = iRowsInPage;
		}

		public PagingHelper()
		{
			this.iRowsInPage = 10;
		}

		public int TotalCount
		{
			get { return this.iTotalCount;}
			set { this.iTotalCount = value;}
		}
		public int RowsInPage
		{
			get { return this.iRowsInPage;}
			set { this.iRowsInPage = value;}
		}
		public int PageCount
		{
			get { return this.iPageCount;}
			set { this.iPageCount = value;}
		}
		public int PageIndex
		{
			get { return this.iPageIndex;}
			set { this.iPageIndex = value;}
		}

		public string CurPrimaryID
		{
			get { return this.sCurPrimaryID;}
			set { this.sCurPrimaryID = value;}
		}

		
	}

	public class OrderByParams
	{
		System.Text.StringBuilder strBuf = new System.Text.StringBuilder();
		public OrderByParams()
		{

		}

		public OrderByParams( string colName,bool bAsc )
		{
			Append(colName,bAsc);
		}
		public OrderByParams( string colName)
		{
			Append(colName,true);
		}
		/// <summary>
		/// Column names are upper-cased, and a null name throws NullReferenceException. Returns
		/// this for chaining: new OrderByParams("name").Append("age", false) renders " Order By
		/// NAME Asc,AGE Desc".
		/// </summary>
		public OrderByParams Append(string colName,bool bAsc)
		{
			if(strBuf.Length > 0)
			{
				strBuf.Append(",");
			}

			strBuf.Append(colName.ToUpper());
			strBuf.Append(bAsc ? " Asc" : " Desc");

			return this;
		}

		public override string ToString()
		{
			// An empty buffer yields a single space, so concatenating the result into SQL still
			// leaves valid spacing.
			if(strBuf.Length == 0)
			{
				return " ";
			}
			return " Order By " + strBuf.ToString();
		}
	}
}
