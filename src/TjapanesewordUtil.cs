/*
 * Static OLE DB access to the word table: listing all rows, a filtered and optionally paged query
 * for grid display, per-level counts of passed flags, and updates that toggle or reset a part
 * flag. Each update runs two statements, the second recomputing the overall FLAG from the three
 * part flags, either through DBUtil's connection string or inside the caller's transaction. Column
 * names from callers are checked against a fixed list before they go into SQL text.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;
	using System;

	public class TjapanesewordUtil
	{
        public TjapanesewordUtil()
        {}

		#region 对表TJAPANESEWORD的基本操作

		/// <summary>
		/// 查询表TJAPANESEWORD所有记录
		/// </summary>
		/// <returns>包含表TJAPANESEWORD所有记录的数据集</returns>
		public static DataSet ListTjapaneseword()
		{
			String strSql="Select PKID,KANJI,KANA,IMI,LEVELTYPEID,KANJIFLAG,KANAFLAG,IMIFLAG,FLAG,VALID From TJAPANESEWORD";
			OleDbParameter[] oledbParms = new OleDbParameter[]{};
			String sConnStr = DBUtil.ConnectionStr;
			return OleHelper.ExecuteDataset(sConnStr, CommandType.Text, strSql, oledbParms);
		}

		/// <summary>
		/// 根据条件查询数据表TJAPANESEWORD
		/// </summary>
		/// <param name="tjapanesewordParam">系统参数</param>
		/// <param name="pageInfo">分页参数</param>
		/// <param name="orderParams">排序参数</param>
		/// <returns>用于界面数据展现的数据集</returns>
		public static DataSet QueryTjapanesewordsDataSetForGrid(TjapanesewordParam tjapanesewordParam, PagingHelper pageInfo, OrderByParams orderParams,String curContent)
		{
			String strSql="";
			// The match is exact, so only "kanji" limits rows to non-null KANJI, and (1=1) lets
			// every filter start with " And".
			if(curContent=="kanji")
			{
				strSql="Select PKID,KANJI,KANA,IMI,LEVELTYPEID,KANJIFLAG,KANAFLAG,IMIFLAG,FLAG,VALID From TJAPANESEWORD Where (1=1) and kanji is not null";
			}
			else
			{
				strSql="Select PKID,KANJI,KANA,IMI,LEVELTYPEID,KANJIFLAG,KANAFLAG,IMIFLAG,FLAG,VALID From TJAPANESEWORD Where (1=1)";
			}
			String sConnStr = DBUtil.ConnectionStr;
			//动态构造带条件的SQL语句
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			ArrayList arrListPara = new ArrayList();
			OleDbParameter oledbParameter = null;
			
			// Placeholders and parameters are added in the same order because OLE DB binds
			// parameters by position.
			if(tjapanesewordParam.LevelTypeId != DBUtil.INVALID_ID)
			{
				strBuilder.Append(" And LEVELTYPEID=@W_LEVELTYPEID");
				oledbParameter = new OleDbParameter("@W_LEVELTYPEID", OleDbType.Integer, 4);
				oledbParameter.Value = tjapanesewordParam.LevelTypeId;
				arrListPara.Add(oledbParameter);
			}

			if(tjapanesewordParam.Valid != DBUtil.INVALID_ID)
			{
				strBuilder.Append(" And VALID=@W_VALID");
				oledbParameter = new OleDbParameter("@W_VALID", OleDbType.Integer, 4);
				oledbParameter.Value = tjapanesewordParam.Valid;
				arrListPara.Add(oledbParameter);
			}

			OleDbParameter[] oledbParms = new OleDbParameter[arrListPara.Count];
			arrListPara.CopyTo(oledbParms); 

			//带分页的SQL
			String sSQL = strSql + strBuilder.ToString();
			if(pageInfo!=null)
			{
				String sCountSQL = "Select Count(*) From (" + sSQL + ")";
				// The count reuses the filtered query and its parameters, and it runs only while
				// TotalCount is 0. Later pages therefore keep the first total, and an empty result
				// is counted again on each call.
				if(pageInfo.TotalCount == 0)//是第一次查询，总数根据查询结果计算出来
				{
					pageInfo.TotalCount = (int)OleHelper.ExecuteScalar(sConnStr, CommandType.Text, sCountSQL, oledbParms);
				}
				sSQL = DBUtil.PrepareSql(pageInfo, orderParams, sSQL);
			}
			else if(orderParams!=null)
			{
				sSQL += orderParams.ToString();
			}
			return OleHelper.ExecuteDataset(sConnStr, CommandType.Text, sSQL, oledbParms);
		}

		/// <summary>
		/// 检查标志字段名是否为表TJAPANESEWORD的标志字段
		/// </summary>
		/// <param name="sColumnFlag"></param>
		private static void CheckColumnFlag(string sColumnFlag)
		{
			// Because sColumnFlag is concatenated into UPDATE text, only these four names are
			// accepted, and any other value, null included, throws ArgumentException.
			String[] arrColumns = new String[]{Tjapaneseword.FIELD_KANJIFLAG, Tjapaneseword.FIELD_KANAFLAG, Tjapaneseword.FIELD_IMIFLAG, Tjapaneseword.FIELD_FLAG};
			foreach(String sColumn in arrColumns)
			{
				if(String.Compare(sColumn, sColumnFlag, true) == 0) return;
			}
			throw new ArgumentException("sColumnFlag");
		}

		/// <summary>
		/// 根据主键修改VALID属性
		/// </summary>
		/// <param name="iPkid"></param>
		/// <param name="iValid"></param>
		/// <param name="sColumnFlag"></param>
		/// <param name="trans"></param>
		/// <returns></returns>
		public static void ModifyTjapaneseword(int iPkid, int iValid, string sColumnFlag, OleDbTransaction trans)
		{
			CheckColumnFlag(sColumnFlag);
			// SWITCH swaps 0 and 1: a 0 becomes 1, and any other value, Null included, becomes 0.
			String strSql = "Update TJAPANESEWORD Set " + sColumnFlag + "=(SWITCH (" + sColumnFlag + "=0,1,true,0)) Where PKID=@W_PKID AND VALID=@W_VALID";
			// This runs after the toggle so it sees the new value, and part flags of 1,1,0 give
			// FLAG 0.
			String strSql2 = "Update TJAPANESEWORD Set flag =(SWITCH ((kanjiflag=1 and kanaflag=1 and imiflag=1)=true,1,true,0)) Where PKID=@W_PKID AND VALID=@W_VALID";
			OleDbParameter[] oledbParms = new OleDbParameter[]
			{
			DBUtil.PrepareParameter("@W_PKID", OleDbType.Integer, 4, iPkid),
			DBUtil.PrepareParameter("@W_VALID", OleDbType.Integer, 4, iValid)
			};

			// The same parameter array serves both statements, since each uses PKID and then
			// VALID. With a transaction, the caller decides whether to commit.
			if(trans == null)
			{
				String sConnStr = DBUtil.ConnectionStr;
				OleHelper.ExecuteNonQuery(sConnStr, CommandType.Text, strSql, oledbParms);
				OleHelper.ExecuteNonQuery(sConnStr, CommandType.Text, strSql2, oledbParms);
			}
			else
			{
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, oledbParms);
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, strSql2, oledbParms);
			}
		}
		
		/// <summary>
		/// 根据级别批量修改
		/// </summary>
		/// <param name="iLevelTypeId"></param>
		/// <param name="iValid"></param>
		/// <param name="sColumnFlag"></param>
		/// <param name="trans"></param>
		/// <returns></returns>
		public static void ModifyTjapanesewordByLevelTypeId(int iLevelTypeId, int iValid, string sColumnFlag, OleDbTransaction trans)
		{
			CheckColumnFlag(sColumnFlag);
			// Resets the flag for every row at that level with the given VALID, so the following
			// recompute leaves FLAG 0 on those rows when a part flag was reset.
			String strSql = "Update TJAPANESEWORD Set " + sColumnFlag + "=0 Where LEVELTYPEID=@W_LEVELTYPEID AND VALID=@W_VALID";
			String strSql2 = "Update TJAPANESEWORD Set flag =(SWITCH ((kanjiflag=1 and kanaflag=1 and imiflag=1)=true,1,true,0)) Where LEVELTYPEID=@W_LEVELTYPEID AND VALID=@W_VALID";
			OleDbParameter[] oledbParms = new OleDbParameter[]
			{
			DBUtil.PrepareParameter("@W_LEVELTYPEID", OleDbType.Integer, 4, iLevelTypeId),
			DBUtil.PrepareParameter("@W_VALID", OleDbType.Integer, 4, iValid)
			};
			if(trans == null)
			{
				String sConnStr = DBUtil.ConnectionStr;
				OleHelper.ExecuteNonQuery(sConnStr, CommandType.Text, strSql, oledbParms);
				OleHelper.ExecuteNonQuery(sConnStr, CommandType.Text, strSql2, oledbParms);
			}
			else
			{
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, oledbParms);
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, strSql2, oledbParms);
			}
		}
		/// <summary>
		/// 统计账号下的根据级别统计信息
		/// </summary>
		/// <returns>包含数据的数据集对像</returns>
		public static DataSet ListTjapanesewordForAccount(int iLevelTypeId)
		{
			String strSql = "";
			// A level of 0 lists all levels, and any other value filters on it. A level missing
			// from tLevelType shows a Null name.
			if(iLevelTypeId==0)
			{
				strSql="select (SELECT levelName FROM tLevelType WHERE pkid = a.levelTypeId) AS 级别,b.总单词数,a.imi通过数,a.kana通过数,a.kanji通过数,a.全通过数 "
					 + "from "
					 + "(SELECT levelTypeId, sum(imiflag) AS imi通过数, sum(kanaflag) AS kana通过数,sum(kanjiflag) AS kanji通过数, sum(flag) AS 全通过数 FROM tJapaneseWord GROUP BY levelTypeId) a "
					 + "inner join "
					 + "(select levelTypeId,count(*) As 总单词数 from tJapaneseWord group by levelTypeId) b "
					 + "on a.levelTypeId=b.levelTypeId order by a.levelTypeId";
			}
			else
			{
				strSql="select (SELECT levelName FROM tLevelType WHERE pkid = a.levelTypeId) AS 级别,b.总单词数,a.imi通过数,a.kana通过数,a.kanji通过数,a.全通过数 "
					 + "from "
					 + "(SELECT levelTypeId, sum(imiflag) AS imi通过数, sum(kanaflag) AS kana通过数,sum(kanjiflag) AS kanji通过数, sum(flag) AS 全通过数 FROM tJapaneseWord GROUP BY levelTypeId) a "
					 + "inner join "
					 + "(select levelTypeId,count(*) As 总单词数 from tJapaneseWord group by levelTypeId) b "
					 + "on a.levelTypeId=b.levelTypeId where a.LEVELTYPEID=@W_LEVELTYPEID order by a.levelTypeId";
			}
			
			OleDbParameter[] oledbParms = new OleDbParameter[]{DBUtil.PrepareParameter("@W_LEVELTYPEID", OleDbType.Integer, 4, iLevelTypeId) };
			String sConnStr = DBUtil.ConnectionStr;
			return OleHelper.ExecuteDataset(sConnStr, CommandType.Text, strSql, oledbParms);
		}
		#endregion 对表TJAPANESEWORD的基本操作
	}
}
