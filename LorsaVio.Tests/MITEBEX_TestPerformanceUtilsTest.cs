namespace FenreTix.Classes.Nunit.TestPerformance
{

	#region Namespaces

	using System.IO;

	using NUnit.Framework;

	#endregion



	/// <summary>
	/// Checks how the target file is named from the recorder attribute of a marked method.
	/// </summary>
	[TestFixture]
	public sealed class MITEBEX_TestPerformanceUtilsTest : MITEBEX_TestPerformanceBaseTest
	{

		#region Test Methods

		/// <summary>
		/// Each identification format names the file, the writer gives the extension, and a blank
		/// OutputTarget gives the test assembly's folder.
		/// </summary>
		[Test]
		public void GetTargetFileName()
		{
			string folder = Path.GetFullPath(TEST_OutputTarget);
			Assert.AreEqual(Path.Combine(folder, "MethodNameTarget.xml"),
				GetTargetFileName("MethodNameTarget", new MITEBEX_TestPerformanceDescriptorWriterXml()));
			Assert.AreEqual(Path.Combine(folder, GetType().Name + ".ClassNameTarget.csv"),
				GetTargetFileName("ClassNameTarget", new MITEBEX_TestPerformanceDescriptorWriterCsv()));
			string assemblyFolder = Path.GetDirectoryName(GetType().Assembly.Location);
			Assert.AreEqual(Path.Combine(assemblyFolder, GetType().FullName + ".BlankTarget.html"),
				GetTargetFileName("BlankTarget", new MITEBEX_TestPerformanceDescriptorWriterHTML()));
		}

		#endregion



		#region Marked methods

		[MITEBEX_TestPerformanceRecorderAttribute(
			OutputTargetIdentificationFormat=MITEBEX_TestPerformanceTargetIdentificationFormat.MethodName,
			OutputTarget=TEST_OutputTarget
			)
		]
		public void MethodNameTarget()
		{
		}

		[MITEBEX_TestPerformanceRecorderAttribute(
			OutputTargetIdentificationFormat=MITEBEX_TestPerformanceTargetIdentificationFormat.ClassNameAndMethodName,
			OutputTarget=TEST_OutputTarget
			)
		]
		public void ClassNameTarget()
		{
		}

		/// <summary>
		/// The defaults: ClassFullNameAndMethodName, and no OutputTarget.
		/// </summary>
		[MITEBEX_TestPerformanceRecorderAttribute]
		public void BlankTarget()
		{
		}

		#endregion



		#region Private methods

		private string GetTargetFileName(string methodName, MITEBEX_TestPerformanceDescriptorWriter writer)
		{
			MITEBEX_TestPerformanceDescriptor descriptor = new MITEBEX_TestPerformanceDescriptor(GetType().GetMethod(methodName));
			return MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, writer.FileExtension);
		}

		#endregion

	}


}
