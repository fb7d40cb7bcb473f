/*
 * Tests class-library helpers that need no test database: the coloured grid column, the clipboard,
 * URL checks, integer parsing, combo box filling, DataTableHelper and OrderByParams. The coloured
 * column is checked by painting a cell onto a bitmap. The URL check is run against an HTTP
 * listener on a free loopback port.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using WordByLocaAccessPerson.ClassLib;
using Xunit;

namespace WordByLocaAccessPerson.Tests
{
	/// <summary>
	/// Tests of the class library's parts that need no database.
	/// </summary>
	public class ClassLibTests
	{
		/// <summary>
		/// Paints one cell of a grid's row onto a bitmap and gives the colour of its bottom-right pixel.
		/// </summary>
		private class PaintedColumn : DataGridColoredTextBoxColumn
		{
			public PaintedColumn(Hashtable htRed, Color color) : base(htRed, color)
			{
			}

			public Color PaintRow(CurrencyManager source, int iRowNum)
			{
				using (Bitmap bmp = new Bitmap(40, 20))
				using (Graphics g = Graphics.FromImage(bmp))
				{
					// White and Black are the normal back and fore brushes, so an unmarked row
					// keeps a white background, which the second assertion expects.
					Paint(g, new Rectangle(0, 0, 40, 20), source, iRowNum, Brushes.White, Brushes.Black, false);
					return bmp.GetPixel(38, 18);
				}
			}
		}

		/// <summary>
		/// Binding to port 0 makes the system pick an unused port, which is released again. The
		/// port is free when returned but not reserved.
		/// </summary>
		private static int FreeLoopbackPort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return iPort;
		}

		[Fact]
		public void ColoredColumnPaintsOnlyTheRowsInItsTable()
		{
			DataTable dt = new DataTable("Words");
			dt.Columns.Add("KANA");
			dt.Rows.Add("やま");
			dt.Rows.Add("かわ");
			Hashtable htRed = new Hashtable();
			// Key 1 is a row index: only the second row, かわ, should paint red.
			htRed.Add(1, true);
			PaintedColumn column = new PaintedColumn(htRed, Color.Red);
			column.MappingName = "KANA";
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// Matches the DataTable's name, so the grid applies this style and its column to that
			// table.
			tableStyle.MappingName = "Words";
			tableStyle.GridColumnStyles.Add(column);
			using (Form frm = new Form())
			{
				DataGrid grid = new DataGrid();
				grid.TableStyles.Add(tableStyle);
				frm.Controls.Add(grid);
				grid.DataSource = dt;
				// Taken from the form's BindingContext, which the grid also binds through, so row
				// numbers match the grid's rows.
				CurrencyManager source = (CurrencyManager)frm.BindingContext[dt];

				Assert.Equal(Color.Red.ToArgb(), column.PaintRow(source, 1).ToArgb());
				Assert.Equal(Color.White.ToArgb(), column.PaintRow(source, 0).ToArgb());
			}
		}

		[Fact]
		public void TextGoesToTheClipboard()
		{
			CommonUtil.SetTextToClipboard("日本語の単語");

			Assert.Equal("日本語の単語", Clipboard.GetText());
		}

		[Fact]
		public void UrlChecksTellServedFromMissing()
		{
			int iPort = FreeLoopbackPort();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
			listener.Start();
			try
			{
				// Answers exactly one request with an empty response, which is the request that
				// CheckUrlIsExist sends.
				Task.Run(() => listener.GetContext().Response.Close());
				Assert.True(CommonUtil.CheckUrlIsExist("http://127.0.0.1:" + iPort + "/"));
			}
			finally
			{
				listener.Close();
			}
			// A port that was just freed has no listener, so the request fails and the check gives
			// false.
			Assert.False(CommonUtil.CheckUrlIsExist("http://127.0.0.1:" + FreeLoopbackPort() + "/"));

			Assert.True(CommonUtil.UrlExistsUsingSockets("http://localhost"));
			Assert.True(CommonUtil.UrlExistsUsingSockets("https://localhost:8080/words?page=1"));
			// The .invalid domain is reserved and never resolves.
			Assert.False(CommonUtil.UrlExistsUsingSockets("http://nothing.invalid"));
		}

		[Fact]
		public void ParseIntFallsBackToTheDefault()
		{
			Assert.Equal(42, CommonUtil.ParseInt("42", -1));
			Assert.Equal(-1, CommonUtil.ParseInt(null, -1));
			Assert.Equal(-1, CommonUtil.ParseInt("", -1));
			Assert.Equal(-1, CommonUtil.ParseInt("4a", -1));
			// Too large for an Int32, so it falls back to the default as well.
			Assert.Equal(-1, CommonUtil.ParseInt("99999999999", -1));
		}

		[Fact]
		public void FillComboBoxShowsTextAndGivesValue()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("LEVELNAME");
			dt.Columns.Add("PKID", typeof(int));
			dt.Rows.Add("一级", 1);
			dt.Rows.Add("二级", 2);
			using (Form frm = new Form())
			{
				ComboBox cmb = new ComboBox();
				frm.Controls.Add(cmb);
				CommonUtil.FillComboBox("LEVELNAME", "PKID", dt.DefaultView, cmb);
				cmb.SelectedIndex = 1;

				Assert.Equal("二级", cmb.Text);
				// SelectedValue comes from the PKID column and keeps its int type.
				Assert.Equal(2, cmb.SelectedValue);
			}
		}

		[Fact]
		public void DataTableHelperTakesItsTableAndRefusesOtherSources()
		{
			DataSet ds = new DataSet();
			DataTable dt = ds.Tables.Add("First");
			ds.Tables.Add("Second");
			Assert.Same(dt, new DataTableHelper(ds).DT);
			// A DataSet yields its first table, and an argument of another type throws.
			Assert.Throws<ArgumentException>(() => new DataTableHelper(42));

			dt.Columns.Add("NAME");
			dt.Columns.Add("COUNT", typeof(int));
			dt.Rows.Add("a", 1);
			new DataTableHelper(dt).AddColumnCount(new ArrayList { "COUNT" }, 0);
			// AddColumnCount leaves the table with its single row.
			Assert.Single(dt.Rows);
		}

		[Fact]
		public void OrderByParamsBuildsTheClause()
		{
			Assert.Equal(" Order By A Asc,B Desc", new OrderByParams("a", true).Append("b", false).ToString());
			// An empty instance gives a single space, which DBUtil.PrepareSql treats as no order
			// after trimming.
			Assert.Equal(" ", new OrderByParams().ToString());
		}
	}
}
