/*
 * Starts the program. The registration check runs before the settings window FrmSet opens, so any
 * level change made for an unregistered copy is already saved when the window reads the levels.
 */
using System;
using System.Windows.Forms;
using WordByLocaAccessPerson.ClassLib;

namespace WordByLocaAccessPerson
{
	/// <summary>
	/// 程序入口
	/// </summary>
	public class Program
	{
		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main()
		{
			CheckRegisterCode();
			Application.Run(new FrmSet());
		}

		/// <summary>
		/// 验证注册码，未注册时只能练习第一级
		/// </summary>
		public static void CheckRegisterCode()
		{
			Tregistercode tregistercode = TregistercodeUtil.GetTregistercode();
			// A missing code row and a code that fails verification are handled alike.
			if(tregistercode == null || !CommonUtil.ConfirmRegisterCode(tregistercode.RegisterCode))
			{
				TleveltypeUtil.ModifyTleveltypeByNoRegister(null);
			}
		}
	}
}
