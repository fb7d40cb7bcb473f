/*
 * Holds one register-code record as a plain data object with two column-name constants and two
 * virtual properties that read and write their backing fields without checks.
 */
using System.Security.Cryptography;
using System.Data.OleDb;

namespace WordByLocaAccessPerson.ClassLib
{
	public class Tregistercode
	{

		#region 字段定义

		public const string FIELD_PKID="Pkid";//<日本語単語帳>/<Mドメイン>/<>

		public const string FIELD_REGISTERCODE="RegisterCode";//<日本語単語帳>/<Mドメイン>/<>

		#endregion

		#region 字段对应的变量

		/// <summary>
		/// Starts at DBUtil.INVALID_ID, so a new object reads as having no valid key until Pkid is
		/// set.
		/// </summary>
		private int iPkid = DBUtil.INVALID_ID;
		private string sRegisterCode;

		#endregion

		#region Public Properties
		/// <summary>
		/// Pkid获取
		/// </summary>
		public virtual int Pkid
		{
			get{return iPkid;}
			set
			{
				iPkid=value;
			}
		}

		/// <summary>
		/// RegisterCode获取
		/// </summary>
		public virtual string RegisterCode
		{
			get{return sRegisterCode;}
			set
			{
				sRegisterCode=value;
			}
		}

		
		#endregion
	}

}
