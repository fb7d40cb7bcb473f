/*
 * Tests TjapanesewordUtil on the seed words: filtering by level and validity, ordering, paging
 * through DBUtil.PrepareSql, and toggling a pass flag with or without a transaction. Each test
 * gets a fresh database. The seed fixes the expected keys: words 1-5 are in level 1, and words 3
 * and 7 have no kanji, so kanji mode leaves them out.
 */
using System;
using System.Data;
using System.Linq;
using WordByLocaAccessPerson.ClassLib;
using Xunit;

namespace WordByLocaAccessPerson.Tests
{
	/// <summary>
	/// Word tests, on the seed data: ten words, 1-5 in level 1, 3 and 7 without kanji.
	/// </summary>
	public class WordTests : IDisposable
	{
		private TestDatabase database = new TestDatabase();

		public void Dispose()
		{
			database.Dispose();
		}

		private static int[] Pkids(DataSet ds)
		{
			return ds.Tables[0].Rows.Cast<DataRow>().Select(dr => (int)dr["PKID"]).ToArray();
		}

		private static DataRow Word(int iPkid)
		{
			// Reloads every word and picks one by key, so each call sees what has been committed
			// so far.
			return TjapanesewordUtil.ListTjapaneseword().Tables[0].Select("PKID=" + iPkid)[0];
		}

		[Fact]
		public void QueryKeepsOnlyMatchingWords()
		{
			Assert.Equal(10, TjapanesewordUtil.ListTjapaneseword().Tables[0].Rows.Count);

			TjapanesewordParam param = new TjapanesewordParam();
			param.LevelTypeId = 1;
			param.Valid = 1;
			// No paging and no order. The last argument is the practice mode, and "kanji" drops
			// word 3.
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, null, null, "kana")));
			Assert.Equal(new[] { 1, 2, 4, 5 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, null, null, "kanji")));
			param.Valid = 0;
			// None of the level-1 seed words has Valid 0.
			Assert.Empty(Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, null, null, "kana")));
		}

		[Fact]
		public void QueryOrdersRows()
		{
			DataSet ds = TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(new TjapanesewordParam(), null, new OrderByParams("KANA", false), null);

			string[] arrKana = ds.Tables[0].Rows.Cast<DataRow>().Select(dr => (string)dr["KANA"]).ToArray();
			// An ordinal descending sort of the result must leave it unchanged, which proves the
			// rows came back in descending KANA order.
			Assert.Equal(arrKana.OrderByDescending(s => s, StringComparer.Ordinal), arrKana);
		}

		[Fact]
		public void PagedQueryGivesEachPageInOrder()
		{
			TjapanesewordParam param = new TjapanesewordParam();
			param.LevelTypeId = 1;
			PagingHelper pageInfo = new PagingHelper(0, 2);
			// CurPrimaryID is the order column that PrepareSql uses when no order is given.
			pageInfo.CurPrimaryID = "PKID";

			// This first call also sets TotalCount to 5, which the later calls reuse.
			Assert.Equal(new[] { 1, 2 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, null, null)));
			Assert.Equal(5, pageInfo.TotalCount);
			pageInfo.PageIndex = 1;
			Assert.Equal(new[] { 3, 4 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, null, null)));
			pageInfo.PageIndex = 2;
			Assert.Equal(new[] { 5 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, null, null)));

			// TotalCount is kept after the first call, not counted again: a total of 3 cuts page 1 to one row.
			pageInfo.TotalCount = 3;
			pageInfo.PageIndex = 1;
			// With TotalCount 3 and PageIndex 1, iTop = 4 and iRows = min(2, 3 - 2) = 1, so the
			// query takes the last of words 1-4, which is 4.
			Assert.Equal(new[] { 4 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, null, null)));

			// A descending order is reversed and restored inside the page query.
			pageInfo.TotalCount = 5;
			// Descending order: the inner TOP 4 gives 5, 4, 3, 2, the reversed TOP 2 gives 2, 3,
			// and the outer query restores descending order: 3, 2.
			Assert.Equal(new[] { 3, 2 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, new OrderByParams("PKID", false), null)));

			// In kanji mode the total counts only the words with kanji: 1, 2, 4 and 5.
			pageInfo = new PagingHelper(1, 2);
			pageInfo.CurPrimaryID = "PKID";
			// Page 1 of the four kanji words 1, 2, 4 and 5, at two per page, gives 4 and 5.
			Assert.Equal(new[] { 4, 5 }, Pkids(TjapanesewordUtil.QueryTjapanesewordsDataSetForGrid(param, pageInfo, null, "kanji")));
			Assert.Equal(4, pageInfo.TotalCount);
		}

		[Fact]
		public void TogglingAFlagRecomputesFlag()
		{
			TjapanesewordUtil.ModifyTjapaneseword(2, 1, "Kanaflag", null);
			Assert.Equal(1, Word(2)["KANAFLAG"]);
			Assert.Equal(1, Word(2)["FLAG"]);

			var conn = DBUtil.GetOleDbConnection();
			var tran = conn.BeginTransaction();
			// The same call again sets KANAFLAG back to 0, so the call toggles rather than sets,
			// and FLAG follows it.
			TjapanesewordUtil.ModifyTjapaneseword(2, 1, "Kanaflag", tran);
			tran.Commit();
			conn.Close();
			Assert.Equal(0, Word(2)["KANAFLAG"]);
			Assert.Equal(0, Word(2)["FLAG"]);

			conn = DBUtil.GetOleDbConnection();
			tran = conn.BeginTransaction();
			TjapanesewordUtil.ModifyTjapaneseword(2, 1, "Kanaflag", tran);
			// Rolled back, so the toggle is discarded and KANAFLAG stays 0.
			tran.Rollback();
			conn.Close();
			Assert.Equal(0, Word(2)["KANAFLAG"]);
		}

		[Fact]
		public void OtherColumnNameIsRefused()
		{
			// A column that is not a pass flag throws, and word 2's kanji stays 川.
			Assert.Throws<ArgumentException>(() => TjapanesewordUtil.ModifyTjapaneseword(2, 1, "Kanji", null));
			Assert.Equal("川", Word(2)["KANJI"]);
		}
	}
}
