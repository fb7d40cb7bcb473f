/*
 * Tests the machine code, registration code verification and storage of the code, each test on its
 * own copy of the seed database. The machine code must repeat across calls and equal the CPU id
 * followed by the disk volume serial number.
 */
using System;
using WordByLocaAccessPerson.ClassLib;
using Xunit;

namespace WordByLocaAccessPerson.Tests
{
	/// <summary>
	/// Tests of the registration: the machine code, the code check and the stored code.
	/// </summary>
	public class RegistrationTests : IDisposable
	{
		private TestDatabase database = new TestDatabase();

		public void Dispose()
		{
			database.Dispose();
		}

		[Fact]
		public void MachineCodeIsStableAndMadeOfCpuAndDisk()
		{
			string sMachineCode = CommonUtil.GetMachineCode();

			Assert.NotEmpty(sMachineCode);
			Assert.Equal(sMachineCode, CommonUtil.GetMachineCode());
			Assert.Equal(CommonUtil.GetCpu() + CommonUtil.GetDiskVolumeSerialNumber(), sMachineCode);
		}

		[Fact]
		public void ConfirmRegisterCodeRefusesWrongSignatureAndMalformedCodes()
		{
			byte[] arrNotASignature = new byte[128];
			// A fixed seed yields the same 128 bytes on every run, and they do not verify as a
			// signature.
			new Random(1).NextBytes(arrNotASignature);

			Assert.False(CommonUtil.ConfirmRegisterCode(Convert.ToBase64String(arrNotASignature)));
			Assert.False(CommonUtil.ConfirmRegisterCode(""));
			Assert.False(CommonUtil.ConfirmRegisterCode("not a Base64 code!"));
		}

		[Fact]
		public void StoredCodeComesBack()
		{
			Tregistercode tregistercode = TregistercodeUtil.GetTregistercode();
			Assert.NotNull(tregistercode);
			// The seed row exists but holds no code, which is the unregistered state that
			// CheckRegisterCode acts on.
			Assert.Null(tregistercode.RegisterCode);

			// Saved with a null transaction. The code is stored as given, without being verified.
			TregistercodeUtil.ModifyTregistercode("QUJDRA==", null);

			Assert.Equal("QUJDRA==", TregistercodeUtil.GetTregistercode().RegisterCode);
		}
	}
}
