/*
 * A bordered 160×56 panel with a caption label above a progress bar, which SetCenter moves to the
 * middle of parentControl. The child controls and parentControl are public fields, so callers set
 * the caption, drive the bar and assign parentControl themselves. parentControl must be set before
 * SetCenter runs.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 正在加载数据的提示控件，加载时显示在父控件的中央
	/// </summary>
	public class NowLoading : UserControl
	{
		#region 控件
		/// <summary>
		/// 提示文字
		/// </summary>
		public Label lblCaption;

		/// <summary>
		/// 进度条
		/// </summary>
		public ProgressBar progressBar;

		/// <summary>
		/// 居中显示所依据的控件
		/// </summary>
		public Control parentControl;
		#endregion

		public NowLoading()
		{
			this.lblCaption = new Label();
			this.progressBar = new ProgressBar();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new Point(8, 8);
			this.lblCaption.Size = new Size(144, 16);
			this.lblCaption.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(8, 32);
			this.progressBar.Size = new Size(144, 16);
			// 
			// NowLoading
			// 
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.progressBar);
			this.Size = new Size(160, 56);
		}

		#region 自定义方法
		/// <summary>
		/// 在父控件的中央显示
		/// </summary>
		public void SetCenter()
		{
			// Uses parentControl's Left and Top, so the result fits when this control shares
			// parentControl's container. Example: a 400×300 parent at (10, 20) gives (10 + 120, 20
			// + 122) = (130, 142).
			this.Location = new Point(parentControl.Left + (parentControl.Width - this.Width) / 2, parentControl.Top + (parentControl.Height - this.Height) / 2);
		}
		#endregion
	}
}
