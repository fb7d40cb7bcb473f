/*
 * Maps rows of the TLEVELTYPE table to Tleveltype objects and writes them back over OleDb.
 * Tleveltype is a plain holder, and the two GetTleveltype overloads copy the first matching row's
 * non-null columns onto a new instance. A column that is null keeps the field's starting value.
 * The ListTleveltype overloads return matching rows untouched as a DataSet. The two modify methods
 * run either on a fresh connection or in a caller's transaction. Both set ISOBSOLETE to 0 on every
 * row before setting it to 1 on a single row.
 */
using System;
using System.Data;

namespace WordByLocaAccessPerson.ClassLib
{
	/**
	* <summary>
	* tleveltype table objects
	* </summary>
	*/
	public  class Tleveltype
	{
		/// <summary>
		/// Column names of TLEVELTYPE, matching the columns the queries below select apart from
		/// letter case.
		/// </summary>
		public 	const	string	FIELD_PKID	=	"Pkid";
		public 	const	string	FIELD_LEVELNAME	=	"LevelName";
		public 	const	string	FIELD_CURPAGE	=	"CurPage";
		public 	const	string	FIELD_WORDCOUNT	=	"WordCount";
		public 	const	string	FIELD_OPACITY	=	"Opacity";
		public 	const	string	FIELD_COLOR	=	"Color";
		public 	const	string	FIELD_CURCONTENT	=	"CurContent";
		public 	const	string	FIELD_ISOBSOLETE	=	"Isobsolete";
		public 	const	string	FIELD_VALID	=	"Valid";

		public	const	string	TABLE_NAME	=	"TLEVELTYPE";

		/// <summary>
		/// Integer fields start at DBUtil.INVALID_ID, so a value that was never set, or that was
		/// read from a null column, can be detected by comparing with that constant; string fields
		/// start as null.
		/// </summary>
		private	int	iPkid	=	DBUtil	.	INVALID_ID	;
		private	string	sLevelName;
		private	int	iCurPage	=	DBUtil	.	INVALID_ID	;
		private	int	iWordCount	=	DBUtil	.	INVALID_ID	;
		private	int	iOpacity	=	DBUtil	.	INVALID_ID	;
		private	int	iColor	=	DBUtil	.	INVALID_ID	;
		private	string	sCurContent;
		private	int	iIsobsolete	=	DBUtil	.	INVALID_ID	;
		private	int	iValid	=	DBUtil	.	INVALID_ID	;

		public	virtual	 int Pkid
		{
			get{return this.iPkid;}
			set{this.iPkid = value;}
		}
		public	virtual	 string LevelName
		{
			get{return this.sLevelName;}
			set{this.sLevelName = value;}
		}
		public	virtual	 int CurPage
		{
			get{return this.iCurPage;}
			set{this.iCurPage = value;}
		}
		public	virtual	 int WordCount
		{
			get{return this.iWordCount;}
			set{this.iWordCount = value;}
		}
		public	virtual	 int Opacity
		{
			get{return this.iOpacity;}
			set{this.iOpacity = value;}
		}
		public	virtual	 int Color
		{
			get{return this.iColor;}
			set{this.iColor = value;}
		}
		public	virtual	 string CurContent
		{
			get{return this.sCurContent;}
			set{this.sCurContent = value;}
		}
		public	virtual	 int Isobsolete
		{
			get{return this.iIsobsolete;}
			set{this.iIsobsolete = value;}
		}
		public	virtual	 int Valid
		{
			get{return this.iValid;}
			set{this.iValid = value;}
		}

		public	Tleveltype()
		{
		}
	}

	/**
	* <summary>
	* Util of tleveltype 
	* </summary>
	*/
	public	class	TleveltypeUtil
	{
		public	TleveltypeUtil()
		{
		}
		/// <summary>
		/// Looks up one row by primary key and returns null when no row matches.
		/// </summary>
		public static Tleveltype GetTleveltype( int iPkid )
		{
			string sSql="Select PKID,LEVELNAME,CURPAGE,WORDCOUNT,OPACITY,COLOR,CURCONTENT,ISOBSOLETE,VALID " +
				"From TLEVELTYPE " +
				"Where PKID=@W_PKID";
			// OleDb binds parameters by position rather than by name, so the array order must
			// follow the order of the placeholders in the SQL.
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
				DBUtil.PrepareParameter("@W_PKID",System.Data.OleDb.OleDbType.Integer,4,iPkid)
			};
			Tleveltype tleveltype = null;
			string sConnectionString = DBUtil.ConnectionStr;

			System.Data.OleDb.OleDbDataReader reader=OleHelper.ExecuteReader(sConnectionString, CommandType.Text, sSql, parms);
			// Only the first row is read, and a null column simply skips its assignment.
			if (reader.Read()) 
			{
				tleveltype = new Tleveltype();
				if(!reader.IsDBNull(0))
				{
					// Integer columns go through ToString and then Convert.ToInt32, so stored text
					// that is not a valid Int32, such as "3.5", throws FormatException or
					// OverflowException.
					tleveltype.Pkid   = System.Convert.ToInt32(reader[0].ToString());
				}
				if(!reader.IsDBNull(1))
				{
					tleveltype.LevelName   = reader.GetValue(1).ToString();
				}
				if(!reader.IsDBNull(2))
				{
					tleveltype.CurPage   = System.Convert.ToInt32(reader[2].ToString());
				}
				if(!reader.IsDBNull(3))
				{
					tleveltype.WordCount   = System.Convert.ToInt32(reader[3].ToString());
				}
				if(!reader.IsDBNull(4))
				{
					tleveltype.Opacity   = System.Convert.ToInt32(reader[4].ToString());
				}
				if(!reader.IsDBNull(5))
				{
					tleveltype.Color   = System.Convert.ToInt32(reader[5].ToString());
				}
				if(!reader.IsDBNull(6))
				{
					tleveltype.CurContent   = reader.GetValue(6).ToString();
				}
				if(!reader.IsDBNull(7))
				{
					tleveltype.Isobsolete   = System.Convert.ToInt32(reader[7].ToString());
				}
				if(!reader.IsDBNull(8))
				{
					tleveltype.Valid   = System.Convert.ToInt32(reader[8].ToString());
				}
			}
			// Runs whether or not a row was found; the returned object holds its own values and no
			// longer needs the reader.
			reader.Close();
			return tleveltype;
		}

		/// <summary>
		/// Returns the first row whose ISOBSOLETE and VALID both equal the arguments, or null. With
		/// no ORDER BY, the database decides which of several matching rows comes first.
		/// </summary>
		public static Tleveltype GetTleveltype( int iIsobsolete,int iValid)
		{
			string sSql="Select PKID,LEVELNAME,CURPAGE,WORDCOUNT,OPACITY,COLOR,CURCONTENT,ISOBSOLETE,VALID " +
				"From TLEVELTYPE " +
				"Where ISOBSOLETE=@W_ISOBSOLETE And VALID=@W_VALID";
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
				DBUtil.PrepareParameter("@W_ISOBSOLETE",System.Data.OleDb.OleDbType.Integer,4,iIsobsolete),                
				DBUtil.PrepareParameter("@W_VALID",System.Data.OleDb.OleDbType.Integer,4,iValid)
			};
			Tleveltype tleveltype = null;
			string sConnectionString = DBUtil.ConnectionStr;

			System.Data.OleDb.OleDbDataReader reader=OleHelper.ExecuteReader(sConnectionString, CommandType.Text, sSql, parms);
			if (reader.Read()) 
			{
				tleveltype = new Tleveltype();
				if(!reader.IsDBNull(0))
				{
					tleveltype.Pkid   = System.Convert.ToInt32(reader[0].ToString());
				}
				if(!reader.IsDBNull(1))
				{
					tleveltype.LevelName   = reader.GetValue(1).ToString();
				}
				if(!reader.IsDBNull(2))
				{
					tleveltype.CurPage   = System.Convert.ToInt32(reader[2].ToString());
				}
				if(!reader.IsDBNull(3))
				{
					tleveltype.WordCount   = System.Convert.ToInt32(reader[3].ToString());
				}
				if(!reader.IsDBNull(4))
				{
					tleveltype.Opacity   = System.Convert.ToInt32(reader[4].ToString());
				}
				if(!reader.IsDBNull(5))
				{
					tleveltype.Color   = System.Convert.ToInt32(reader[5].ToString());
				}
				if(!reader.IsDBNull(6))
				{
					tleveltype.CurContent   = reader.GetValue(6).ToString();
				}
				if(!reader.IsDBNull(7))
				{
					tleveltype.Isobsolete   = System.Convert.ToInt32(reader[7].ToString());
				}
				if(!reader.IsDBNull(8))
				{
					tleveltype.Valid   = System.Convert.ToInt32(reader[8].ToString());
				}
			}
			reader.Close();
			return tleveltype;
		}

		/// <summary>
		/// Unlike GetTleveltype, nothing here converts types or replaces nulls; the rows come back
		/// exactly as OleHelper fills the DataSet.
		/// </summary>
		public static System.Data.DataSet ListTleveltype( int iValid)
		{
			string sSql="Select PKID,LEVELNAME,CURPAGE,WORDCOUNT,OPACITY,COLOR,CURCONTENT,ISOBSOLETE,VALID " +
				"From TLEVELTYPE " +
				"Where VALID=@W_VALID";
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
				DBUtil.PrepareParameter("@W_VALID",System.Data.OleDb.OleDbType.Integer,4,iValid)
			};
			string sConnectionString = DBUtil.ConnectionStr;

			return OleHelper.ExecuteDataset(sConnectionString, CommandType.Text, sSql, parms);
		}
		/// <summary>
		/// Same as the one-argument overload but also filters on ISOBSOLETE, combining both
		/// conditions with AND.
		/// </summary>
		public static System.Data.DataSet ListTleveltype( int iIsobsolete,int iValid )
		{
			string sSql="Select PKID,LEVELNAME,CURPAGE,WORDCOUNT,OPACITY,COLOR,CURCONTENT,ISOBSOLETE,VALID " +
				"From TLEVELTYPE " +
				"Where ISOBSOLETE=@W_ISOBSOLETE AND VALID=@W_VALID";
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
				DBUtil.PrepareParameter("@W_ISOBSOLETE",System.Data.OleDb.OleDbType.Integer,4,iIsobsolete),                
				DBUtil.PrepareParameter("@W_VALID",System.Data.OleDb.OleDbType.Integer,4,iValid)
			};
			string sConnectionString = DBUtil.ConnectionStr;

			return OleHelper.ExecuteDataset(sConnectionString, CommandType.Text, sSql, parms);
		}

		public static void ModifyTleveltype(Tleveltype tleveltype,System.Data.OleDb.OleDbTransaction trans)
		{
			// When the object's Isobsolete is 1, clears the current flag on every row before the
			// second statement sets this row's value, so only this level ends up marked current.
			string sUpdateFlag = "Update TLEVELTYPE Set ISOBSOLETE=0";
			string sSql = "Update TLEVELTYPE Set LEVELNAME=@V_LEVELNAME,CURPAGE=@V_CURPAGE,WORDCOUNT=@V_WORDCOUNT,OPACITY=@V_OPACITY,COLOR=@V_COLOR,CURCONTENT=@V_CURCONTENT,ISOBSOLETE=@V_ISOBSOLETE,VALID=@V_VALID " +
				"Where PKID=@W_PKID";
			// The order is the SET list followed by the WHERE key, which is the order the
			// placeholders appear in sSql.
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
				DBUtil.PrepareParameter("@V_LEVELNAME",System.Data.OleDb.OleDbType.VarChar,40,tleveltype.LevelName),                
				DBUtil.PrepareParameter("@V_CURPAGE",System.Data.OleDb.OleDbType.Integer,4,tleveltype.CurPage),                
				DBUtil.PrepareParameter("@V_WORDCOUNT",System.Data.OleDb.OleDbType.Integer,4,tleveltype.WordCount),                
				DBUtil.PrepareParameter("@V_OPACITY",System.Data.OleDb.OleDbType.Integer,4,tleveltype.Opacity),                
				DBUtil.PrepareParameter("@V_COLOR",System.Data.OleDb.OleDbType.Integer,4,tleveltype.Color),                
				DBUtil.PrepareParameter("@V_CURCONTENT",System.Data.OleDb.OleDbType.VarChar,40,tleveltype.CurContent),                
				DBUtil.PrepareParameter("@V_ISOBSOLETE",System.Data.OleDb.OleDbType.Integer,4,tleveltype.Isobsolete),                
				DBUtil.PrepareParameter("@V_VALID",System.Data.OleDb.OleDbType.Integer,4,tleveltype.Valid),                
				DBUtil.PrepareParameter("@W_PKID",System.Data.OleDb.OleDbType.Integer,4,tleveltype.Pkid)
			};
			// With no transaction, the two statements are sent separately and nothing here undoes
			// the reset if the row update fails. With trans, both run inside the caller's
			// transaction, which the caller must commit or roll back.
			if(trans == null)
			{
				string sConnectionString = DBUtil.ConnectionStr;
				// Only a value of exactly 1 triggers the reset; any other value, including
				// INVALID_ID, changes this row alone.
				if(tleveltype.Isobsolete == 1)
					OleHelper.ExecuteNonQuery(sConnectionString, CommandType.Text, sUpdateFlag, parms);
				OleHelper.ExecuteNonQuery(sConnectionString, CommandType.Text, sSql, parms);
			}
			else
			{
				if(tleveltype.Isobsolete == 1)
					OleHelper.ExecuteNonQuery(trans, CommandType.Text, sUpdateFlag, parms);
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, sSql, parms);
			}
		}

		/// <summary>
		/// Needs no object. It sets ISOBSOLETE to 0 on all rows, then to 1 on the row whose PKID is
		/// 1. The order matters: reversed, the reset would wipe the row just flagged.
		/// </summary>
		public static void ModifyTleveltypeByNoRegister(System.Data.OleDb.OleDbTransaction trans)
		{
			string sUpdateFlag = "Update TLEVELTYPE Set ISOBSOLETE=0";
			string sSql = "Update TLEVELTYPE Set ISOBSOLETE=1 " +
				"Where PKID=1";
			// Empty because neither statement has placeholders.
			System.Data.OleDb.OleDbParameter[] parms = 
			{                                 
			};
			// As in ModifyTleveltype, passing null runs each statement separately through the
			// connection string, while a transaction keeps both under the caller's control.
			if(trans == null)
			{
				string sConnectionString = DBUtil.ConnectionStr;
				OleHelper.ExecuteNonQuery(sConnectionString, CommandType.Text, sUpdateFlag, parms);
				OleHelper.ExecuteNonQuery(sConnectionString, CommandType.Text, sSql, parms);
			}
			else
			{
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, sUpdateFlag, parms);
				OleHelper.ExecuteNonQuery(trans, CommandType.Text, sSql, parms);
			}
		}
	}
}
