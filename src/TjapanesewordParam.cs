/*
 * Filter for QueryTjapanesewordsDataSetForGrid, where a field left at DBUtil.INVALID_ID adds no
 * condition.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	public class TjapanesewordParam
	{
        public TjapanesewordParam()
        {}
        public int LevelTypeId = DBUtil.INVALID_ID;
		public int Valid = DBUtil.INVALID_ID;
	}
}
