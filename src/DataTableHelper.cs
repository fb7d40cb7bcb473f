using System;
using System.Data;
using System.Collections;
using System.ComponentModel;

namespace WordByLocaAccessPerson.ClassLib
{
	/// <summary>
	/// Adds a total row or a total column to a DataTable taken from a DataSet or DataTable; each
	/// method returns without effect when no table was found.
	/// </summary>
	public class DataTableHelper
	{
		private System.Data.DataTable _dt;
		public System.Data.DataTable DT
		{
			get { return _dt; }
		}
		public DataTableHelper(object dataSource) 
		{
			// A non-null source must be a list source or enumerable, else ArgumentException; null
			// is accepted and leaves no table.
			if(dataSource != null)
			{
				//是 DataSet 或 DataTable，或者实现 IEnumerable 或 IList 接口
				if(!(dataSource is IListSource ) && !(dataSource is System.Collections.IEnumerable) )
				{
					throw new ArgumentException("数据源类型不正确");
				}
			}

			// Only a DataSet, via its first table, or a DataTable sets the table; other accepted
			// sources leave it null.
			if(dataSource != null)
			{
				//如果是 DataSet
				if(dataSource is System.Data.DataSet)
				{
					this._dt = ((System.Data.DataSet)dataSource).Tables[0];
				}
				else if(dataSource is System.Data.DataTable)
				{
					this._dt = (DataTable)dataSource;
				}
			}
		}

		public void Add(DataColumn dc)
		{
			if(this._dt == null)
			return;

			this._dt.Columns.Add(dc);
		}

		public void AddColumnCount(ArrayList arrayList,int iBeginColumn)
		{
			AddColumnCount(arrayList,iBeginColumn,"合计");
		}

		public void AddColumnCount(ArrayList arrayList,int iBeginColumn,string sCountName)
		{
			if(this._dt == null)
				return;

			//添加合计行
			DataRow drNew = null;
			// An iBeginColumn of zero or less makes no total row; column 0 holds the label.
			if(iBeginColumn>0)
			{
				drNew = this._dt.NewRow();
				if(sCountName == null)
					drNew[0] = "合计";
				else
					drNew[0] = sCountName;
				// Only non-string columns named in arrayList are summed, e.g. values 3 and 4 give
				// 7; the row is added after the loop, so it never counts itself.
				for(int i=iBeginColumn;i<this._dt.Columns.Count;i++)
				{
					if(arrayList.IndexOf(this._dt.Columns[i].ColumnName)>-1)
					{
						if(this._dt.Columns[i].DataType!=typeof(string))
						{
							foreach(DataRow dr in this._dt.Rows)
							{
								if(!drNew.IsNull(i))
									drNew[i] = Convert.ToDecimal(drNew[i])+Convert.ToDecimal(dr[i]); 
								else
                                    drNew[i] = Convert.ToDecimal(dr[i]);
							}
						}
					}
				}
			}

			if(drNew != null)
				this._dt.Rows.Add(drNew);//最后插入合计行
		}

		public void AddRowCount(int iBeginColumn)
		{
			AddRowCount(iBeginColumn,"合计");
		}
		public void AddRowCount(int iBeginColumn,string sCountName)
		{
			if(this._dt == null)
				return;

			//添加合计列
			if(iBeginColumn>0)
			{
				// The column is added before summing, so the loop below reaches it too;
				// DefaultValue 0 makes it add nothing.
				DataColumn dcNew = new DataColumn();
				dcNew.DataType  = System.Type.GetType("System.Decimal");
				if(sCountName == null)
					dcNew.ColumnName = "合计";
				else
					dcNew.ColumnName = sCountName;

				dcNew.DefaultValue = 0;
				this._dt.Columns.Add(dcNew);

				decimal iSum;//局部求和
				foreach(DataRow dr in _dt.Rows)
				{
					iSum = 0;
					// Each row's non-string columns from iBeginColumn on are summed, e.g. 2 and 5
					// give 7.
					for(int i=iBeginColumn;i<this._dt.Columns.Count;i++)
					{
						if(this._dt.Columns[i].DataType!=typeof(string))
						{
							iSum += Convert.ToDecimal(dr[i]);
						}
					}
					dr[dcNew] = iSum; 
				}
			}
		}
	}
}
