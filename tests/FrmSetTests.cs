/*
 * Drives the settings window FrmSet, and the level and word helpers behind it, against a fresh
 * copy of the seed database for each test. Private controls are read by reflection, so renaming
 * one of FrmSet's fields breaks these tests. Saves go through an explicit connection and
 * transaction, so the tests can check that a commit reaches a newly opened window and that a
 * rollback does not.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WordByLocaAccessPerson.ClassLib;
using Xunit;

namespace WordByLocaAccessPerson.Tests
{
	/// <summary>
	/// Tests of the settings window, on the seed data: level 2 is current, level 1 holds words 1-5.
	/// </summary>
	public class FrmSetTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own database file and
		/// DBUtil.ConnectionStr is pointed at it.
		/// </summary>
		private TestDatabase database = new TestDatabase();

		public void Dispose()
		{
			database.Dispose();
		}

		private static T Field<T>(FrmSet frm, string sName)
		{
			// GetField returns null for an unknown name, so a wrong name ends in a
			// NullReferenceException.
			return (T)typeof(FrmSet).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
		}

		private static void AssertShowsLevel(FrmSet frm, int iPkid, string sContent, int iPage, int iOpacity, int iColor)
		{
			Assert.Equal(iPkid, Convert.ToInt32(Field<ComboBox>(frm, "cmbLevel").SelectedValue));
			Assert.Equal(sContent, Field<ComboBox>(frm, "cmbContent").Text);
			Assert.Equal(iPage.ToString(), Field<TextBox>(frm, "txtCurPage").Text);
			Assert.Equal(iOpacity, Field<TrackBar>(frm, "tbOpacity").Value);
			Assert.Equal(iColor, Field<Button>(frm, "btnColor").BackColor.ToArgb());
		}

		private static void AssertOpensOnLevel(int iPkid, string sContent, int iPage, int iOpacity, int iColor)
		{
			using (FrmSet frm = new FrmSet())
			{
				AssertShowsLevel(frm, iPkid, sContent, iPage, iOpacity, iColor);
			}
		}

		/// <summary>
		/// Saves level 3 as btnEnter_Click does, then commits or rolls back.
		/// </summary>
		private static void SaveLevel3(bool bCommit)
		{
			var conn = DBUtil.GetOleDbConnection();
			// The transaction is passed to ModifyTleveltype, so the update runs inside it and the
			// bCommit flag alone decides whether it is kept.
			var tran = conn.BeginTransaction();
			Tleveltype leveltype = TleveltypeUtil.GetTleveltype(3);
			leveltype.CurPage = 7;
			leveltype.Opacity = 30;
			leveltype.Color = Color.Green.ToArgb();
			leveltype.CurContent = "kana";
			// Setting Isobsolete to 1 marks the level as the current one. After a commit,
			// ListTleveltype(1, 1) returns level 3 alone.
			leveltype.Isobsolete = 1;
			TleveltypeUtil.ModifyTleveltype(leveltype, tran);
			if(bCommit)
				tran.Commit();
			else
				tran.Rollback();
			conn.Close();
		}

		[Fact]
		public void OpeningShowsTheCurrentLevelAndChoosingAnotherShowsThatOne()
		{
			using (FrmSet frm = new FrmSet())
			{
				AssertShowsLevel(frm, 2, "kana", 2, 60, -16776961);

				// Index 2 is the third level, Pkid 3, and choosing it reloads that level's
				// content, page, opacity and colour into the window.
				Field<ComboBox>(frm, "cmbLevel").SelectedIndex = 2;
				AssertShowsLevel(frm, 3, "imi", 1, 100, -65536);
			}
		}

		[Fact]
		public void SavingMakesTheLevelTheOnlyCurrentOneWithItsNewValues()
		{
			SaveLevel3(true);

			DataTable dtCurrent = TleveltypeUtil.ListTleveltype(1, 1).Tables[0];
			Assert.Single(dtCurrent.Rows);
			AssertOpensOnLevel(3, "kana", 7, 30, Color.Green.ToArgb());

			// Saving a level that is not current leaves the current one as it is.
			Tleveltype leveltype = TleveltypeUtil.GetTleveltype(1);
			leveltype.LevelName = "初级";
			// A null transaction saves on its own. Level 1 is not current, so the current level
			// remains 3.
			TleveltypeUtil.ModifyTleveltype(leveltype, null);
			Assert.Equal("初级", TleveltypeUtil.GetTleveltype(1).LevelName);
			AssertOpensOnLevel(3, "kana", 7, 30, Color.Green.ToArgb());
		}

		[Fact]
		public void RolledBackSaveWritesNothing()
		{
			SaveLevel3(false);

			AssertOpensOnLevel(2, "kana", 2, 60, -16776961);
			// 1 is level 3's seed page, untouched by the rolled-back save.
			Assert.Equal(1, TleveltypeUtil.GetTleveltype(3).CurPage);
		}

		[Fact]
		public void StatisticsTabShowsOneRowPerLevelAndTotals()
		{
			using (FrmSet frm = new FrmSet())
			{
				frm.Show();
				// The statistics grid is read after tab index 1 is selected on a shown form.
				Field<TabControl>(frm, "tabControl1").SelectedIndex = 1;
				DataTable dt = (DataTable)Field<DataGrid>(frm, "dgAccount").DataSource;

				// Row 0 is level 1 with its 5 words, and row 3 is the 合计 totals row over the three
				// levels.
				Assert.Equal(new object[] { "一级", 5, 3, 2, 2, 1 }, dt.Rows[0].ItemArray);
				Assert.Equal(new object[] { "合计", 10, 5, 4, 4, 2 }, dt.Rows[3].ItemArray);
				Assert.False(Field<NowLoading>(frm, "nowLoading").Visible);

				new DataTableHelper(dt).AddRowCount(1);
				// AddRowCount(1) sums each row from column 1 into a 合计 column, as decimals:
				// 5+3+2+2+1 = 13 and 10+5+4+4+2 = 25.
				Assert.Equal(13m, dt.Rows[0]["合计"]);
				Assert.Equal(25m, dt.Rows[3]["合计"]);
			}
		}

		[Fact]
		public void ClearingAPassCountRecomputesFlag()
		{
			var conn = DBUtil.GetOleDbConnection();
			var tran = conn.BeginTransaction();
			// Clears kanjiflag on the level-1 words. The recomputed overall flag clears with it,
			// so 全通过数 drops to 0, imi passes stay at 3, and level 2 is untouched.
			TjapanesewordUtil.ModifyTjapanesewordByLevelTypeId(1, 1, "kanjiflag", tran);
			tran.Commit();
			conn.Close();

			DataRow drLevel1 = TjapanesewordUtil.ListTjapanesewordForAccount(1).Tables[0].Rows[0];
			Assert.Equal(0, drLevel1["kanji通过数"]);
			Assert.Equal(0, drLevel1["全通过数"]);
			Assert.Equal(3, drLevel1["imi通过数"]);
			Assert.Equal(1, TjapanesewordUtil.ListTjapanesewordForAccount(2).Tables[0].Rows[0]["kanji通过数"]);
		}

		[Fact]
		public void UnregisteredStartMakesLevel1TheOnlyCurrentLevel()
		{
			// The seed holds no valid code, so the check makes level 1 the current one.
			Program.CheckRegisterCode();

			DataTable dtCurrent = TleveltypeUtil.ListTleveltype(1, 1).Tables[0];
			Assert.Single(dtCurrent.Rows);
			Assert.Equal(1, dtCurrent.Rows[0]["Pkid"]);
		}
	}
}
