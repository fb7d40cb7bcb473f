/*
 * Reads and writes the single stored registration code, which is kept in the TREGISTERCODE row
 * whose pkid is 1.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System.Data;
	using System.Data.OleDb;
	using System;

	public class TregistercodeUtil
	{
        public TregistercodeUtil()
        {}

		#region 对表TREGISTERCODE的基本操作

		/// <summary>
		/// 得到数据表TREGISTERCODE的第一条记录
		/// </summary>
		/// <param></param>
		/// <returns></returns>
		public static Tregistercode GetTregistercode()
		{
			String strSql="Select REGISTERCODE From TREGISTERCODE where pkid=1";
			OleDbParameter[] arrParms = new OleDbParameter[]{};
			
			Tregistercode tregistercode = null;
			String sConnStr = DBUtil.ConnectionStr;
			OleDbDataReader odr = OleHelper.ExecuteReader(sConnStr, CommandType.Text, strSql, arrParms);
			// Returns null when that row is missing, and an object with RegisterCode unset when
			// the column is Null.
			if(odr.Read())
			{
		                            tregistercode = new Tregistercode();
										if(!odr.IsDBNull(0)) tregistercode.RegisterCode = odr.GetValue(0).ToString();
					}
			odr.Close();
			return tregistercode;
		}



		/// <summary>
		/// 修改TREGISTERCODE表里REGISTERCODE字段
		/// </summary>
		/// <param name="sRegisterCode"></param>
		/// <param name="trans"></param>
		/// <returns></returns>
		public static void ModifyTregistercode(String sRegisterCode,OleDbTransaction trans)
		{
			// Only row 1 is updated, so if it is missing nothing changes and no error is raised
			// here.
			String SQL="Update TREGISTERCODE Set REGISTERCODE=@V_REGISTERCODE where pkid=1";
		
			OleDbParameter[] arrParms = new OleDbParameter[]
			{
			DBUtil.PrepareParameter("@V_REGISTERCODE", OleDbType.VarChar, 255, sRegisterCode)
			};
		
			// Without a transaction the update runs through DBUtil's connection string, and with
			// one it joins the caller's transaction.
			if(trans == null)
			{
				String sConnStr = DBUtil.ConnectionStr;
				OleHelper.ExecuteNonQuery(sConnStr, CommandType.Text, SQL, arrParms);
			}
			else
			{
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, SQL, arrParms);
			}

		}

		#endregion 对表TREGISTERCODE的基本操作
	}

}
