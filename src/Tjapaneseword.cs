/*
 * Holds one TJAPANESEWORD row as plain properties, plus constants naming the table and its
 * columns. Integer fields start at DBUtil.INVALID_ID to mark them unset, string fields start null,
 * and the setters store values unchecked.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System;

	public class Tjapaneseword
	{
        public Tjapaneseword()
        {}

		#region 表TJAPANESEWORD的字段定义
		public const String FIELD_PKID = "Pkid";
		public const String FIELD_KANJI = "Kanji";
		public const String FIELD_KANA = "Kana";
		public const String FIELD_IMI = "Imi";
		public const String FIELD_LEVELTYPEID = "LevelTypeId";
		/// <summary>
		/// The three part flags and Flag are the only columns TjapanesewordUtil.CheckColumnFlag
		/// accepts, compared without regard to case. The updates there write only 0 or 1 to them,
		/// and Flag becomes 1 only when all three part flags are 1.
		/// </summary>
		public const String FIELD_KANJIFLAG = "Kanjiflag";
		public const String FIELD_KANAFLAG = "Kanaflag";
		public const String FIELD_IMIFLAG = "Imiflag";
		public const String FIELD_FLAG = "Flag";
		public const String FIELD_VALID = "Valid";
		#endregion 表TJAPANESEWORD的字段定义

		#region 表TJAPANESEWORD常量
		public const String TABLE_NAME="TJAPANESEWORD";
		#endregion

		#region 表TJAPANESEWORD的字段类变量
		/// <summary>
		/// A new instance reports INVALID_ID for every integer property until it is set.
		/// </summary>
		private int iPkid=DBUtil.INVALID_ID;
		private String sKanji;
		private String sKana;
		private String sImi;
		private int iLevelTypeId=DBUtil.INVALID_ID;
		private int iKanjiflag=DBUtil.INVALID_ID;
		private int iKanaflag=DBUtil.INVALID_ID;
		private int iImiflag=DBUtil.INVALID_ID;
		private int iFlag=DBUtil.INVALID_ID;
		private int iValid=DBUtil.INVALID_ID;
		#endregion 表TJAPANESEWORD的字段类变量

		#region 表TJAPANESEWORD的字段类变量的属性存取

		public virtual int Pkid
		{
			get
			{
				return iPkid;
			}
			set
			{
				iPkid = value;
			}
		}



		public virtual String Kanji
		{
			get
			{
				return sKanji;
			}
			set
			{
				sKanji = value;
			}
		}



		public virtual String Kana
		{
			get
			{
				return sKana;
			}
			set
			{
				sKana = value;
			}
		}



		public virtual String Imi
		{
			get
			{
				return sImi;
			}
			set
			{
				sImi = value;
			}
		}



		public virtual int LevelTypeId
		{
			get
			{
				return iLevelTypeId;
			}
			set
			{
				iLevelTypeId = value;
			}
		}



		public virtual int Kanjiflag
		{
			get
			{
				return iKanjiflag;
			}
			set
			{
				iKanjiflag = value;
			}
		}



		public virtual int Kanaflag
		{
			get
			{
				return iKanaflag;
			}
			set
			{
				iKanaflag = value;
			}
		}



		public virtual int Imiflag
		{
			get
			{
				return iImiflag;
			}
			set
			{
				iImiflag = value;
			}
		}



		public virtual int Flag
		{
			get
			{
				return iFlag;
			}
			set
			{
				iFlag = value;
			}
		}



		public virtual int Valid
		{
			get
			{
				return iValid;
			}
			set
			{
				iValid = value;
			}
		}
		#endregion 表TJAPANESEWORD的字段类变量的属性存取
	}
}
