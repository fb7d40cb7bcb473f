/*
 * Borderless, topmost settings window with four tabs: per-level display settings, a statistics
 * grid, a reset of pass counts for a level, and a kana chart. The constructor builds the controls,
 * then Init loads level rows through TleveltypeUtil and fills the combo boxes. Picking a level in
 * cmbLevel reloads that level's stored page, opacity, color and content into the controls. Both
 * save buttons open a transaction that is committed on success and rolled back on an exception,
 * and the connection is closed in finally. A static counter records how many instances are open.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using WordByLocaAccessPerson.ClassLib;

namespace WordByLocaAccessPerson
{
	/// <summary>
	/// FrmSet 的摘要说明。
	/// </summary>
	public class FrmSet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbLevel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnEnter;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cmbContent;
		private System.Windows.Forms.TrackBar tbOpacity;
		private System.Windows.Forms.TextBox txtCurPage;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGrid dgAccount;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmbPassQuantity;
		private System.Windows.Forms.Button BtnResClose;
		private System.Windows.Forms.Button btnResEnter;
		private System.Windows.Forms.Label lblRestore;
		private System.Windows.Forms.ComboBox cmbResLevel;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.DataGrid dgkatakana;
		/// <summary>
		/// Loading overlay placed in panel1 over dgAccount and shown while the statistics query
		/// runs.
		/// </summary>
		private WordByLocaAccessPerson.ClassLib.NowLoading nowLoading;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region 全局变量
		/// <summary>
		/// 窗体数量
		/// </summary>
		private static int iCount;

		/// <summary>
		/// 注册码信息对象
		/// </summary>
		private Tregistercode tregistercode;

		#endregion

		/// <summary>
		/// 窗口数量求取属性
		/// </summary>
		public static int Count
		{
			// Raised by each constructor and lowered by OnClosed, whichever way the form is closed.
			get{return iCount;}
		}

		/// <summary>
		/// Runs once before any instance exists, so the open-form count starts at zero.
		/// </summary>
		static FrmSet()
		{
            iCount = 0;
		}

		/// <summary>
		/// InitializeComponent must run before Init, which fills the controls it creates; if Init
		/// throws, the count is never raised.
		/// </summary>
		public FrmSet()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			//
			// 加载数据
			//
			Init();

			//
			// 窗体运行个数加1
			//
			iCount++;
		}

		/// <summary>
		/// 关闭窗体时将窗体数量减1
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			FrmSet.iCount--;
			base.OnClosed(e);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 自定义方法

		/// <summary>
		/// 画面显示初始化
		/// </summary>
		private void Init()
		{
			//注册码取得
			this.tregistercode = TregistercodeUtil.GetTregistercode();

			// Two separate DataSets are loaded so cmbLevel and cmbResLevel do not share one
			// binding position and can hold different selections.
			DataSet ldsLeveltype = TleveltypeUtil.ListTleveltype(1);
			// Only row 0 of this result is read; it supplies the level to preselect and its stored
			// settings, and an empty result throws at Rows[0].
			DataSet ldsLeveltypeObsolete = TleveltypeUtil.ListTleveltype(1,1);
			DataSet ldsResLeveltype = TleveltypeUtil.ListTleveltype(1);
	
			CommonUtil.FillComboBox("LevelName".ToUpper(), "Pkid".ToUpper(),ldsLeveltype.Tables[0].DefaultView, this.cmbLevel);
			CommonUtil.FillComboBox("LevelName".ToUpper(), "Pkid".ToUpper(),ldsResLeveltype.Tables[0].DefaultView, this.cmbResLevel);
			// Linear search for the cmbLevel row whose Pkid matches row 0 of the second query;
			// with no match, cmbLevel keeps whatever selection it already has. Changing
			// SelectedIndex can fire cmbLevel_SelectedIndexChanged, and the lines below then write
			// the same fields again from row 0.
			for(int i=0;i<ldsLeveltype.Tables[0].Rows.Count;i++)
			{
				if(Convert.ToInt32(ldsLeveltype.Tables[0].Rows[i]["Pkid"]) == Convert.ToInt32(ldsLeveltypeObsolete.Tables[0].Rows[0]["Pkid"]))
				{
					this.cmbLevel.SelectedIndex = i;
					break;
				}					
			}
			//选取选择的项目
			this.cmbContent.SelectedIndex = this.cmbContent.Items.IndexOf(ldsLeveltypeObsolete.Tables[0].Rows[0]["CurContent"].ToString());
			this.txtCurPage.Text = ldsLeveltypeObsolete.Tables[0].Rows[0]["CurPage"].ToString();
			// tbOpacity accepts only 0 to 100, so a stored opacity outside that range throws here.
			this.tbOpacity.Value = Convert.ToInt32(ldsLeveltypeObsolete.Tables[0].Rows[0]["Opacity"]);
			// Color holds the integer written by Color.ToArgb in btnEnter_Click, so FromArgb
			// restores it, alpha included.
			this.btnColor.BackColor = Color.FromArgb(Convert.ToInt32(ldsLeveltypeObsolete.Tables[0].Rows[0]["Color"]));
			this.cmbPassQuantity.SelectedIndex = 0;
			this.lblRestore.Text = "说明:给某个级别下的通过数清零";

			//假名表初始化
			this.dgkatakana.DataSource = GetKanaList();
			this.dgkatakana.SetDataBinding(GetKanaList(), "");
			// Sorting is turned off so the kana chart keeps its fixed row and column order.
			this.dgkatakana.AllowSorting = false;

			//统计画面初始化
			this.dgAccount.AllowSorting = false;
			
		}

		/// <summary>
		/// 假名数据获取
		/// </summary>
		/// <returns>假名数据表</returns>
		private DataTable GetKanaList()
		{
			// Builds a fixed chart of 10 rows and 11 columns: rows 1 to 5 are hiragana and rows 6
			// to 10 katakana, with column "a" last so the chart reads from right to left. A cell
			// with no kana holds a single space.
			DataTable dt = new DataTable();

			dt.Columns.Add(" ");
			dt.Columns.Add("w");
			dt.Columns.Add("r");
			dt.Columns.Add("y");
			dt.Columns.Add("m");
			dt.Columns.Add("h");
			dt.Columns.Add("n");
			dt.Columns.Add("t");
			dt.Columns.Add("s");
			dt.Columns.Add("k");
			dt.Columns.Add("a");

			DataRow dr1 = dt.NewRow();
			dr1[0] = "ん";
			dr1[1] = "わ";
			dr1[2] = "ら";
			dr1[3] = "や";
			dr1[4] = "ま";
			dr1[5] = "は";
			dr1[6] = "な";
			dr1[7] = "た";
			dr1[8] = "さ";
			dr1[9] = "か";
			dr1[10] = "あ";
			dt.Rows.Add(dr1);

			DataRow dr2 = dt.NewRow();
			dr2[0] = " ";
			dr2[1] = " ";
			dr2[2] = "り";
			dr2[3] = " ";
			dr2[4] = "み";
			dr2[5] = "ひ";
			dr2[6] = "に";
			dr2[7] = "ち";
			dr2[8] = "し";
			dr2[9] = "き";
			dr2[10] = "い";
			dt.Rows.Add(dr2);

			DataRow dr3 = dt.NewRow();
			dr3[0] = " ";
			dr3[1] = " ";
			dr3[2] = "る";
			dr3[3] = "ゆ";
			dr3[4] = "む";
			dr3[5] = "ふ";
			dr3[6] = "ぬ";
			dr3[7] = "つ";
			dr3[8] = "す";
			dr3[9] = "く";
			dr3[10] = "う";
			dt.Rows.Add(dr3);

			DataRow dr4 = dt.NewRow();
			dr4[0] = " ";
			dr4[1] = " ";
			dr4[2] = "れ";
			dr4[3] = " ";
			dr4[4] = "め";
			dr4[5] = "へ";
			dr4[6] = "ね";
			dr4[7] = "て";
			dr4[8] = "せ";
			dr4[9] = "け";
			dr4[10] = "え";
			dt.Rows.Add(dr4);

			DataRow dr5 = dt.NewRow();
			dr5[0] = " ";
			dr5[1] = "を";
			dr5[2] = "ろ";
			dr5[3] = "よ";
			dr5[4] = "も";
			dr5[5] = "ほ";
			dr5[6] = "の";
			dr5[7] = "と";
			dr5[8] = "そ";
			dr5[9] = "こ";
			dr5[10] = "お";
			dt.Rows.Add(dr5);

			DataRow dr6 = dt.NewRow();
			dr6[0] = "ン";
			dr6[1] = "ワ";
			dr6[2] = "ラ";
			dr6[3] = "ヤ";
			dr6[4] = "マ";
			dr6[5] = "ハ";
			dr6[6] = "ナ";
			dr6[7] = "タ";
			dr6[8] = "サ";
			dr6[9] = "カ";
			dr6[10] = "ア";
			dt.Rows.Add(dr6);

			DataRow dr7 = dt.NewRow();
			dr7[0] = " ";
			dr7[1] = " ";
			dr7[2] = "リ";
			dr7[3] = " ";
			dr7[4] = "ミ";
			dr7[5] = "ヒ";
			dr7[6] = "ニ";
			dr7[7] = "チ";
			dr7[8] = "シ";
			dr7[9] = "キ";
			dr7[10] = "イ";
			dt.Rows.Add(dr7);

			DataRow dr8 = dt.NewRow();
			dr8[0] = " ";
			dr8[1] = " ";
			dr8[2] = "ル";
			dr8[3] = "ユ";
			dr8[4] = "ム";
			dr8[5] = "フ";
			dr8[6] = "ヌ";
			dr8[7] = "ツ";
			dr8[8] = "ス";
			dr8[9] = "ク";
			dr8[10] = "ウ";
			dt.Rows.Add(dr8);

			DataRow dr9 = dt.NewRow();
			dr9[0] = " ";
			dr9[1] = " ";
			dr9[2] = "レ";
			dr9[3] = " ";
			dr9[4] = "メ";
			dr9[5] = "ヘ";
			dr9[6] = "ネ";
			dr9[7] = "テ";
			dr9[8] = "セ";
			dr9[9] = "ケ";
			dr9[10] = "エ";
			dt.Rows.Add(dr9);

			DataRow dr10 = dt.NewRow();
			dr10[0] = " ";
			dr10[1] = "ヲ";
			dr10[2] = "ロ";
			dr10[3] = "ヨ";
			dr10[4] = "モ";
			dr10[5] = "ホ";
			dr10[6] = "ノ";
			dr10[7] = "ト";
			dr10[8] = "ソ";
			dr10[9] = "コ";
			dr10[10] = "オ";
			dt.Rows.Add(dr10);

			return dt;
		}

		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WordByLocaAccessPerson.FrmSet));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.txtCurPage = new System.Windows.Forms.TextBox();
			this.tbOpacity = new System.Windows.Forms.TrackBar();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.BtnClose = new System.Windows.Forms.Button();
			this.btnEnter = new System.Windows.Forms.Button();
			this.cmbContent = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnColor = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbLevel = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.dgAccount = new System.Windows.Forms.DataGrid();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cmbResLevel = new System.Windows.Forms.ComboBox();
			this.lblRestore = new System.Windows.Forms.Label();
			this.BtnResClose = new System.Windows.Forms.Button();
			this.btnResEnter = new System.Windows.Forms.Button();
			this.cmbPassQuantity = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dgkatakana = new System.Windows.Forms.DataGrid();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.nowLoading = new WordByLocaAccessPerson.ClassLib.NowLoading();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAccount)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgkatakana)).BeginInit();
			this.SuspendLayout();
			// 
			// nowLoading
			// 
			this.nowLoading.TabIndex = 20;
			this.nowLoading.Visible = false;
			this.nowLoading.lblCaption.Text = "正在加载数据...";
			this.panel1.Controls.Add(this.nowLoading);
			this.nowLoading.parentControl = this.dgAccount;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Location = new System.Drawing.Point(0, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(216, 232);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.txtCurPage);
			this.tabPage1.Controls.Add(this.tbOpacity);
			this.tabPage1.Controls.Add(this.label8);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.BtnClose);
			this.tabPage1.Controls.Add(this.btnEnter);
			this.tabPage1.Controls.Add(this.cmbContent);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.btnColor);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.cmbLevel);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(208, 207);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "常规";
			// 
			// txtCurPage
			// 
			this.txtCurPage.Location = new System.Drawing.Point(80, 72);
			this.txtCurPage.Name = "txtCurPage";
			this.txtCurPage.Size = new System.Drawing.Size(40, 21);
			this.txtCurPage.TabIndex = 18;
			this.txtCurPage.Text = "";
			// 
			// tbOpacity
			// 
			this.tbOpacity.Location = new System.Drawing.Point(72, 96);
			this.tbOpacity.Maximum = 100;
			this.tbOpacity.Name = "tbOpacity";
			this.tbOpacity.Size = new System.Drawing.Size(104, 45);
			this.tbOpacity.TabIndex = 17;
			this.tbOpacity.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("宋体", 9F);
			this.label8.Location = new System.Drawing.Point(120, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(16, 23);
			this.label8.TabIndex = 16;
			this.label8.Text = "页";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 23);
			this.label7.TabIndex = 14;
			this.label7.Text = "定位页数";
			// 
			// BtnClose
			// 
			this.BtnClose.Location = new System.Drawing.Point(112, 176);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.TabIndex = 13;
			this.BtnClose.Text = "关闭(&C)";
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// btnEnter
			// 
			this.btnEnter.Location = new System.Drawing.Point(24, 176);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.TabIndex = 12;
			this.btnEnter.Text = "保存(&S)";
			this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
			// 
			// cmbContent
			// 
			this.cmbContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbContent.Items.AddRange(new object[] {
															"kanji",
															"kana",
															"imi"});
			this.cmbContent.Location = new System.Drawing.Point(80, 40);
			this.cmbContent.Name = "cmbContent";
			this.cmbContent.Size = new System.Drawing.Size(121, 20);
			this.cmbContent.TabIndex = 11;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 10;
			this.label6.Text = "显示内容";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "透明度";
			// 
			// btnColor
			// 
			this.btnColor.BackColor = System.Drawing.SystemColors.Control;
			this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnColor.Location = new System.Drawing.Point(80, 144);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(16, 16);
			this.btnColor.TabIndex = 4;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "显示颜色";
			// 
			// cmbLevel
			// 
			this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLevel.Location = new System.Drawing.Point(80, 8);
			this.cmbLevel.Name = "cmbLevel";
			this.cmbLevel.Size = new System.Drawing.Size(121, 20);
			this.cmbLevel.TabIndex = 1;
			this.cmbLevel.SelectedIndexChanged += new System.EventHandler(this.cmbLevel_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "练习级别";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 21);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(208, 207);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "统计";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.dgAccount);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(208, 207);
			this.panel1.TabIndex = 0;
			// 
			// dgAccount
			// 
			this.dgAccount.AlternatingBackColor = System.Drawing.SystemColors.Info;
			this.dgAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgAccount.CaptionVisible = false;
			this.dgAccount.DataMember = "";
			this.dgAccount.Dock = DockStyle.Fill;
			this.dgAccount.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgAccount.Location = new System.Drawing.Point(0, 0);
			this.dgAccount.Name = "dgAccount";
			this.dgAccount.ReadOnly = true;
			this.dgAccount.RowHeadersVisible = false;
			this.dgAccount.Size = new System.Drawing.Size(208, 207);
			this.dgAccount.TabIndex = 0;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cmbResLevel);
			this.tabPage3.Controls.Add(this.lblRestore);
			this.tabPage3.Controls.Add(this.BtnResClose);
			this.tabPage3.Controls.Add(this.btnResEnter);
			this.tabPage3.Controls.Add(this.cmbPassQuantity);
			this.tabPage3.Controls.Add(this.label3);
			this.tabPage3.Controls.Add(this.label5);
			this.tabPage3.Location = new System.Drawing.Point(4, 21);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(208, 207);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "恢复";
			// 
			// cmbResLevel
			// 
			this.cmbResLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbResLevel.Location = new System.Drawing.Point(64, 8);
			this.cmbResLevel.Name = "cmbResLevel";
			this.cmbResLevel.Size = new System.Drawing.Size(128, 20);
			this.cmbResLevel.TabIndex = 19;
			// 
			// lblRestore
			// 
			this.lblRestore.ForeColor = System.Drawing.Color.Red;
			this.lblRestore.Location = new System.Drawing.Point(8, 136);
			this.lblRestore.Name = "lblRestore";
			this.lblRestore.Size = new System.Drawing.Size(184, 16);
			this.lblRestore.TabIndex = 18;
			// 
			// BtnResClose
			// 
			this.BtnResClose.Location = new System.Drawing.Point(104, 168);
			this.BtnResClose.Name = "BtnResClose";
			this.BtnResClose.TabIndex = 17;
			this.BtnResClose.Text = "关闭(&C)";
			this.BtnResClose.Click += new System.EventHandler(this.BtnResClose_Click);
			// 
			// btnResEnter
			// 
			this.btnResEnter.Location = new System.Drawing.Point(16, 168);
			this.btnResEnter.Name = "btnResEnter";
			this.btnResEnter.TabIndex = 16;
			this.btnResEnter.Text = "保存(&S)";
			this.btnResEnter.Click += new System.EventHandler(this.btnResEnter_Click);
			// 
			// cmbPassQuantity
			// 
			this.cmbPassQuantity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPassQuantity.Items.AddRange(new object[] {
																 "kanji通过数",
																 "kana通过数",
																 "imi通过数"});
			this.cmbPassQuantity.Location = new System.Drawing.Point(64, 40);
			this.cmbPassQuantity.Name = "cmbPassQuantity";
			this.cmbPassQuantity.Size = new System.Drawing.Size(128, 20);
			this.cmbPassQuantity.TabIndex = 15;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 14;
			this.label3.Text = "通过数";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 12;
			this.label5.Text = "级别";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.panel2);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(208, 207);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "假名";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dgkatakana);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(208, 207);
			this.panel2.TabIndex = 0;
			// 
			// dgkatakana
			// 
			this.dgkatakana.AlternatingBackColor = System.Drawing.SystemColors.Info;
			this.dgkatakana.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgkatakana.CaptionVisible = false;
			this.dgkatakana.DataMember = "";
			this.dgkatakana.Dock = DockStyle.Fill;
			this.dgkatakana.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgkatakana.Location = new System.Drawing.Point(0, 0);
			this.dgkatakana.Name = "dgkatakana";
			this.dgkatakana.PreferredColumnWidth = 18;
			this.dgkatakana.ReadOnly = true;
			this.dgkatakana.RowHeadersVisible = false;
			this.dgkatakana.Size = new System.Drawing.Size(208, 207);
			this.dgkatakana.TabIndex = 1;
			// 
			// FrmSet
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(216, 248);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSet";
			this.ShowInTaskbar = false;
			this.Text = "设置";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmSet_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgAccount)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgkatakana)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 选颜色事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnColor_Click(object sender, System.EventArgs e)
		{
			// Only OK replaces the color; it is stored only when btnEnter_Click saves it.
			if(this.colorDialog1.ShowDialog() == DialogResult.OK)
				this.btnColor.BackColor = this.colorDialog1.Color;
		}

		/// <summary>
		/// FrmSet_Load事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FrmSet_Load(object sender, System.EventArgs e)
		{
			// Puts the form in the lower-right corner of the primary screen's working area; with a
			// 1920x1040 working area and this 216x248 form it lands at (1704, 792).
			this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - this.Width,Screen.PrimaryScreen.WorkingArea.Bottom - this.Height);
		}

		/// <summary>
		/// 关闭按钮时间处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// 保存按钮事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEnter_Click(object sender, System.EventArgs e)
		{
			// ParseInt returns -1 for text it cannot parse, so a typed -1 is rejected the same
			// way.
			int iNum = CommonUtil.ParseInt(txtCurPage.Text,-1);
			if(iNum==-1)
			{
				MessageBox.Show("定位页数不正确,请重新输入");
				return;
			}
			
			//设置连接
			OleDbConnection conn = DBUtil.GetOleDbConnection();
			// BeginTransaction needs an open connection, so the connection from GetOleDbConnection
			// has to be open already.
			OleDbTransaction tran = conn.BeginTransaction();
			try
			{
				//从画面获取对象
				Tleveltype leveltype = TleveltypeUtil.GetTleveltype(Convert.ToInt32(this.cmbLevel.SelectedValue));
				leveltype.CurPage = Convert.ToInt32(this.txtCurPage.Text);
				leveltype.Opacity = this.tbOpacity.Value;
				// The color is stored as a single ARGB integer, which Init and
				// cmbLevel_SelectedIndexChanged turn back into a color with FromArgb.
				leveltype.Color = this.btnColor.BackColor.ToArgb();
				// Lowercased so it matches the "kanji", "kana" and "imi" items when it is read
				// back through IndexOf.
				leveltype.CurContent = this.cmbContent.Text.ToLower();
				// Isobsolete is written as 1 on every save, whatever its earlier value.
				leveltype.Isobsolete = 1;
				TleveltypeUtil.ModifyTleveltype(leveltype,tran);
				tran.Commit();
				CommonUtil.ShowDefaultMsg("保存成功");
			}
			catch(Exception ex)
			{
				tran.Rollback();
				CommonUtil.ShowExceptionMsg("保存失败,错误原因:" + ex.Message);
			}
			finally
			{
				// Runs after both the commit path and the rollback path.
				conn.Close();
			}			
		}

		/// <summary>
		/// 练习级别选择事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbLevel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the chosen level and pushes its stored settings into the controls; an opacity
			// outside 0 to 100 throws at tbOpacity.
			Tleveltype leveltype = TleveltypeUtil.GetTleveltype(Convert.ToInt32(this.cmbLevel.SelectedValue));
			//选取选择的项目
			this.cmbContent.SelectedIndex = this.cmbContent.Items.IndexOf(leveltype.CurContent);
			this.txtCurPage.Text = leveltype.CurPage.ToString();
			this.tbOpacity.Value = leveltype.Opacity;
			this.btnColor.BackColor = Color.FromArgb(leveltype.Color);
		}

		/// <summary>
		/// 标签切换事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The tab is matched by its text, not its index, so this reload depends on the caption
			// "统计" staying unchanged.
			if(this.tabControl1.TabPages[this.tabControl1.SelectedIndex].Text == "统计")
			{
				// The overlay is shown and repainted before the query, which runs on the UI thread
				// and would otherwise block painting; any error from the overlay is ignored so the
				// data still loads.
				try
				{
					if (nowLoading != null)
					{
						nowLoading.BringToFront();
						nowLoading.SetCenter();
						nowLoading.Visible = true;
						nowLoading.Refresh();
					}
				}
				catch
				{}
				
				// The statistics are queried again on every switch to this tab.
				DataTable dt = TjapanesewordUtil.ListTjapanesewordForAccount(0).Tables[0];

				try
				{
					if( nowLoading != null )
					{
						nowLoading.Visible = false;
						// The progress bar is reset so the next time the overlay is shown it
						// starts from zero.
						nowLoading.progressBar.Value = 0;
					}
				}
				catch
				{}
				// dt is bound only after AddColumnCount runs on it with the five count column
				// names, so any change it makes to that table appears in the grid.
				DataTableHelper dataHelper = new DataTableHelper(dt);
				ArrayList countColumnList = new ArrayList();
				countColumnList.Add("总单词数");
				countColumnList.Add("imi通过数");
				countColumnList.Add("kana通过数");
				countColumnList.Add("kanji通过数");
				countColumnList.Add("全通过数");
				dataHelper.AddColumnCount(countColumnList,1);
				this.dgAccount.DataSource = dt;
				this.dgAccount.SetDataBinding(dt,"");
			}
		}

		/// <summary>
		/// 恢复关闭时间处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BtnResClose_Click(object sender, System.EventArgs e)
		{
			// Both close buttons end in Close, so each goes through OnClosed.
			Close();
		}

		/// <summary>
		/// 恢复画面的保存事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnResEnter_Click(object sender, System.EventArgs e)
		{
			//设置连接
			OleDbConnection conn = DBUtil.GetOleDbConnection();
			// The transaction is opened before the confirmation prompt; if the user answers No,
			// nothing is committed and finally still closes the connection.
			OleDbTransaction tran = conn.BeginTransaction();
			try
			{
				int iLevelTypeId = Convert.ToInt32(this.cmbResLevel.SelectedValue);
				string sLevelName = this.cmbResLevel.Text;
				string sPassQuantity = this.cmbPassQuantity.Text;
				string sMessages = "是否真的要将" + sLevelName + "的" + sPassQuantity + "清零?";
				if(MessageBox.Show(sMessages,"提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					// Takes the part before "通过数" and appends "flag": "kana通过数" gives IndexOf 4,
					// Substring "kana", and the column name "kanaflag". All three items contain
					// "通过数".
					string sFlagname = sPassQuantity.Substring(0,sPassQuantity.IndexOf("通过数")) + "flag";
					// The derived column name, the level id and 1 are passed together in the same
					// transaction.
					TjapanesewordUtil.ModifyTjapanesewordByLevelTypeId(iLevelTypeId,1,sFlagname,tran);
					tran.Commit();
					CommonUtil.ShowDefaultMsg("保存成功");
				}
			}
			catch(Exception ex)
			{
				tran.Rollback();
				CommonUtil.ShowExceptionMsg("操作失败,错误原因:" + ex.Message);
			}
			finally
			{
				// Runs whether the user confirmed, declined or the update failed.
				conn.Close();
			}

		}

	}
}
