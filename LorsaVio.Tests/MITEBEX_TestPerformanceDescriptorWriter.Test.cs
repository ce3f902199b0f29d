/*
 * Runs the shared overwrite and append scenarios once for each of the Html, Xml and Csv writers,
 * and checks the recorder attribute's constructors, defaults and setters. In each writer fixture,
 * the test method's own recorder attribute picks the format and the write mode. The method passes
 * its MethodInfo to TestOverwrite or TestAppend, and GetWriter supplies the writer for that
 * format. The attribute fixture needs no files; it reads values straight off new instances.
 */
namespace FenreTix.Classes.Nunit.TestPerformance
{
	#region Namespaces


	using System.Reflection;

	using NUnit.Framework;

	#endregion



	[TestFixture]
	public sealed class MITEBEX_TestPerformanceDescriptorWriterHtmlTest : MITEBEX_TestPerformanceDescriptorWriterTest
	{

		#region Test methods

		/// <summary>
		/// Overwrite mode for Html: TestOverwrite checks that the file appears after one write and
		/// is still there after a second.
		/// </summary>
		[
		Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Overwrite,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Html,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetHtml_WriteModeOverwrite_TargetKindFileSystem()
		{
			// GetCurrentMethod returns a MethodBase. The cast gives the MethodInfo that the
			// descriptor needs, and because it belongs to this method, the attribute above drives
			// the scenario.
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestOverwrite(mi);
		}



		/// <summary>
		/// Append mode for Html; the page is made from the whole XML history, so it grows too.
		/// </summary>
		[
		Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Append,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Html,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetHtml_WriteModeAppend_TargetKindFileSystem()
		{
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestAppend(mi);
		}

		#endregion



		#region Protected methods

		protected override MITEBEX_TestPerformanceDescriptorWriter GetWriter()
		{
			// The Html writer; its FileExtension names the file that TestOverwrite and TestAppend
			// check.
			return new MITEBEX_TestPerformanceDescriptorWriterHTML();
		}

		#endregion

	}





	[TestFixture]
	public sealed class MITEBEX_TestPerformanceDescriptorWriterXmlTest : MITEBEX_TestPerformanceDescriptorWriterTest
	{

		#region Test methods

		/// <summary>
		/// Xml in Overwrite mode, run through the same scenario as Html and Csv.
		/// </summary>
		[Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Overwrite,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Xml,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetXml_WriteModeOverwrite_TargetKindFileSystem()
		{
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestOverwrite(mi);
		}


		/// <summary>
		/// Xml in Append mode; each of the ten writes in TestAppend must make the file longer.
		/// </summary>
		[Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Append,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Xml,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetXml_WriteModeAppend_TargetKindFileSystem()
		{
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestAppend(mi);
		}

		#endregion



		#region Protected methods

		protected override MITEBEX_TestPerformanceDescriptorWriter GetWriter()
		{
			// The Xml writer, used by both Xml scenarios.
			return new MITEBEX_TestPerformanceDescriptorWriterXml();
		}

		#endregion

	}






	[TestFixture]
	public sealed class MITEBEX_TestPerformanceRecorderAttributeTest : MITEBEX_TestPerformanceBaseTest
	{

		#region Constructor

		#region Test Methods

		[Test]
		public void Allocation()
		{
			// With the parameterless constructor, both text properties start as null.
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			Assert.IsNull(tra.TestName);
			Assert.IsNull(tra.TestDescription);
		}

		[Test]
		public void Allocation_Null_Null()
		{
			// The two-argument constructor takes the name first and the description second, and
			// keeps nulls as given.
			MITEBEX_TestPerformanceRecorderAttribute tra = new MITEBEX_TestPerformanceRecorderAttribute(null, null);
			Assert.IsNull(tra.TestName);
			Assert.IsNull(tra.TestDescription);
		}

		[Test]
		public void Allocation_NotNull_Null()
		{
			string testName = "Test name";
			MITEBEX_TestPerformanceRecorderAttribute tra = new MITEBEX_TestPerformanceRecorderAttribute(testName, null);
			Assert.AreEqual(testName, tra.TestName);
			Assert.IsNull(tra.TestDescription);
		}

		[Test]
		public void Allocation_Null_NotNull()
		{
			string testDescription = "Test description";
			// Passing null in the other position shows that the two values are stored separately
			// and not swapped.
			MITEBEX_TestPerformanceRecorderAttribute tra = new MITEBEX_TestPerformanceRecorderAttribute(null, testDescription);
			Assert.IsNull(tra.TestName);
			Assert.AreEqual(testDescription, tra.TestDescription);
		}

		[Test]
		public void Allocation_NotNull_NotNull()
		{
			string testName = "Test name";
			string testDescription = "Test description";
			MITEBEX_TestPerformanceRecorderAttribute tra ;

			tra = new MITEBEX_TestPerformanceRecorderAttribute(testName, testDescription);
			Assert.AreEqual(testName, tra.TestName);
			Assert.AreEqual(testDescription, tra.TestDescription);
		}

		[Test]
		public void TestName()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			Assert.IsNull(tra.TestName);
			string newValue = "Test name";
			tra.TestName = newValue;
			Assert.AreEqual(newValue, tra.TestName);
		}

		[Test]
		public void TestDescription()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			Assert.IsNull(tra.TestDescription);
			string newValue = "Test description";
			tra.TestDescription = newValue;
			Assert.AreEqual(newValue, tra.TestDescription);
		}

		[Test]
		public void OutputTarget()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			// OutputTarget has no default folder; it stays null until it is set.
			Assert.IsNull(tra.OutputTarget);
			string newValue = "new value";
			tra.OutputTarget = newValue;
			Assert.AreEqual(newValue, tra.OutputTarget);
		}

		[Test]
		public void OutputTargetFormat()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			// Xml is the default output format, so a recorder that names no format writes Xml.
			Assert.AreEqual(MITEBEX_TestPerformanceTargetFormat.Xml, tra.OutputTargetFormat);
			MITEBEX_TestPerformanceTargetFormat newValue = MITEBEX_TestPerformanceTargetFormat.Html;
			tra.OutputTargetFormat = newValue;
			Assert.AreEqual(newValue, tra.OutputTargetFormat);
		}

		[Test]
		public void OutputTargetIdentificationFormat()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			// When unset, the identification format defaults to ClassFullNameAndMethodName.
			Assert.AreEqual(MITEBEX_TestPerformanceTargetIdentificationFormat.ClassFullNameAndMethodName, tra.OutputTargetIdentificationFormat);
			MITEBEX_TestPerformanceTargetIdentificationFormat newValue = MITEBEX_TestPerformanceTargetIdentificationFormat.MethodName;
			tra.OutputTargetIdentificationFormat = newValue;
			Assert.AreEqual(newValue, tra.OutputTargetIdentificationFormat);
		}

		[Test]
		public void OutputTargetKind()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			// FileSystem is both the expected default and the value assigned below.
			Assert.AreEqual(MITEBEX_TestPerformanceTargetKind.FileSystem, tra.OutputTargetKind);
			MITEBEX_TestPerformanceTargetKind newValue = MITEBEX_TestPerformanceTargetKind.FileSystem;
			tra.OutputTargetKind = newValue;
			Assert.AreEqual(newValue, tra.OutputTargetKind);
		}

		[Test]
		public void OutputTargetWriteMode()
		{
			MITEBEX_TestPerformanceRecorderAttribute tra = GetNewInstance();
			// Append is the default write mode, and Overwrite is the other mode these tests use.
			Assert.AreEqual(MITEBEX_TestPerformanceTargetWriteMode.Append, tra.OutputTargetWriteMode);
			MITEBEX_TestPerformanceTargetWriteMode newValue = MITEBEX_TestPerformanceTargetWriteMode.Overwrite;
			tra.OutputTargetWriteMode = newValue;
			Assert.AreEqual(newValue, tra.OutputTargetWriteMode);
		}
		#endregion

		#endregion





		#region Private static methods

		private static MITEBEX_TestPerformanceRecorderAttribute GetNewInstance()
		{
			// The parameterless constructor gives the defaults that every property test starts
			// from.
			return new MITEBEX_TestPerformanceRecorderAttribute();
		}

		#endregion
	}







	[TestFixture]
	public sealed class MITEBEX_TestPerformanceDescriptorWriterCsvTest : MITEBEX_TestPerformanceDescriptorWriterTest
	{

		#region Test methods

		/// <summary>
		/// Csv in Overwrite mode, run through TestOverwrite.
		/// </summary>
		[
		Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Overwrite,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Csv,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetCsv_WriteModeOverwrite_TargetKindFileSystem()
		{
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestOverwrite(mi);
		}

		/// <summary>
		/// Csv append; like the other append tests it goes through TestAppend.
		/// </summary>
		[
		Test,
		MITEBEX_TestPerformanceRecorderAttribute(
				TestName="Test 1",
				TestDescription="Test description",
				OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Append,
				OutputTargetKind=MITEBEX_TestPerformanceTargetKind.FileSystem,
				OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Csv,
				OutputTarget=TEST_OutputTarget
				)
		]
		public void Write_TargetCsv_WriteModeAppend_TargetKindFileSystem()
		{
			MethodInfo mi = (MethodInfo)MethodInfo.GetCurrentMethod();
			TestAppend(mi);
		}

		#endregion



		#region Protected methods

		protected override MITEBEX_TestPerformanceDescriptorWriter GetWriter()
		{
			// The Csv writer, used by both Csv scenarios.
			return new MITEBEX_TestPerformanceDescriptorWriterCsv();
		}

		#endregion

	}







}
