/*
 * Exercises the performance add-in directly, calling its install and event methods in the order a
 * test runner would, but without a real run. Each test takes a fresh add-in from GetNewInstance,
 * so no cached assembly or started test carries over between tests. Tests without
 * ExpectedException pass as long as the call throws nothing, which is how null and bare inputs are
 * shown to be tolerated. The assembly tests check that RunStarted or SuiteStarted, given this test
 * assembly's file name, fill a cache that can be looked up by file name and by code base. The
 * full-run tests replay the whole event sequence, and the last one reads back the files the add-in
 * writes.
 */
namespace FenreTix.Classes.Nunit.TestPerformance
{
	#region Namespaces

	using System;
	using System.IO;
	using System.Reflection;
	using System.Text.RegularExpressions;

	using NUnit.Core;
	using NUnit.Core.Extensibility;

	using NUnit.Framework;


	#endregion



	[TestFixture]
	public sealed class MITEBEX_TestPerformanceAddInTest : MITEBEX_TestPerformanceBaseTest
	{

		#region Constructor

		#region Test Methods
		[Test]
		public void Allocation()
		{
			GetNewInstance();
		}

		#endregion
		#endregion



		#region IAddIn Methods

		#region Test Methods

		#region Install
		/// <summary>
		/// ExpectedException lets this test pass only when Install throws ArgumentNullException, so
		/// a null argument must be rejected rather than ignored.
		/// </summary>
		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Install_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.Install(null);
		}

		[Test]
		public void Install_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// A newly built CoreExtensions must be accepted without an exception.
			addin.Install(new CoreExtensions());
		}
		#endregion

		#region TestFinished
		/// <summary>
		/// For TestFinished, an empty or null FullName inside the result's TestName must raise
		/// ArgumentException. A name without a dot raises ArgumentOutOfRangeException instead, as
		/// the third test here shows.
		/// </summary>
		[Test, ExpectedException(typeof(ArgumentException))]
		public void TestFinished_NotNull_EmptyFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = "";
			addin.TestFinished(new TestResult(tn));
		}

		[Test, ExpectedException(typeof(ArgumentException))]
		public void TestFinished_NotNull_NullFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = null;
			addin.TestFinished(new TestResult(tn));
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void TestFinished_NotNull_MalformedFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			// No dot at all, unlike the "ClassName.TestName" form that TestFinished_NotNull and
			// TestStarted_NotNull accept.
			tn.FullName = "TestFullNameWithoutDot";
			addin.TestFinished(new TestResult(tn));
		}
		#endregion

		#region TestStarted
		/// <summary>
		/// TestStarted applies to a bare TestName the same checks that TestFinished applies to the
		/// name inside a result.
		/// </summary>
		[Test, ExpectedException(typeof(ArgumentException))]
		public void TestStarted_NotNull_EmptyFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = "";
			addin.TestStarted(tn);
		}

		[Test, ExpectedException(typeof(ArgumentException))]
		public void TestStarted_NotNull_NullFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = null;
			addin.TestStarted(tn);
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void TestStarted_NotNull_MalformedFullName()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = "TestFullNameWithoutDot";
			addin.TestStarted(tn);
		}
		#endregion
		#endregion

		#endregion



		#region ITestEvents Methods

		#region Test Methods

		#region RunFinished
		/// <summary>
		/// The RunFinished overloads, one for an exception and one for a result, must each take
		/// null and non-null arguments without throwing.
		/// </summary>
		[Test]
		public void RunFinished_Exception_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// The cast selects the Exception overload; a bare null would be ambiguous between the
			// two RunFinished overloads.
			addin.RunFinished((Exception)null);
		}

		[Test]
		public void RunFinished_TestResult_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.RunFinished((TestResult)null);
		}

		[Test]
		public void RunFinished_Exception_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.RunFinished(new Exception("Test Exception"));
		}

		[Test]
		public void RunFinished_TestResult_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.RunFinished(new TestResult(new TestName()));
		}
		#endregion

		#region RunStarted
		/// <summary>
		/// A null run name with a test count of zero must still be accepted.
		/// </summary>
		[Test]
		public void RunStarted_Null_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.RunStarted(null, 0);
		}

		[Test]
		public void RunStarted_NotNull_NotNull_NoAssembliesLoaded()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// "Test name" is not this assembly's file name, so nothing matches it, yet the call
			// must still succeed.
			addin.RunStarted("Test name", 1);
		}

		[Test]
		public void RunStarted_NotNull_NotNull_AssembliesLoaded()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// The code base and the file name derived from it are the two keys that the cache is
			// checked under below.
			string codeBase = GetType().Assembly.CodeBase;
			string fileName = MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(codeBase);
			// Both lookups must return null before RunStarted, which holds because the add-in is
			// new. After RunStarted is given the file name, both must return the assembly.
			Assert.IsNull(addin.GetCachedAssemblyByFileName(fileName));
			Assert.IsNull(addin.GetCachedAssemblyByCodeBase(codeBase));
			addin.RunStarted(fileName, 1);
			Assert.IsNotNull(addin.GetCachedAssemblyByFileName(fileName));
			Assert.IsNotNull(addin.GetCachedAssemblyByCodeBase(codeBase));
		}
		#endregion

		#region SuiteFinished
		[Test]
		public void SuiteFinished_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.SuiteFinished(null);
		}

		[Test]
		public void SuiteFinished_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.SuiteFinished(new TestResult(new TestName()));
		}
		#endregion

		#region SuiteStarted
		[Test]
		public void SuiteStarted_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.SuiteStarted(null);
		}

		[Test]
		public void SuiteStarted_NotNull_NoAssembliesLoaded()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// A TestName with no FullName set must be accepted even though no assembly matches it.
			addin.SuiteStarted(new TestName());
		}

		[Test]
		public void SuiteStarted_NotNull_NotNull_AssembliesLoaded()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			string codeBase = GetType().Assembly.CodeBase;
			string fileName = MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(codeBase);
			Assert.IsNull(addin.GetCachedAssemblyByFileName(fileName));
			Assert.IsNull(addin.GetCachedAssemblyByCodeBase(codeBase));
			TestName tn = new TestName();
			// The suite's FullName is set to the assembly file name, as the run name is at
			// RunStarted, so here SuiteStarted alone must load and cache the assembly.
			tn.FullName = fileName;
			addin.SuiteStarted(tn);
			Assert.IsNotNull(addin.GetCachedAssemblyByFileName(fileName));
			Assert.IsNotNull(addin.GetCachedAssemblyByCodeBase(codeBase));
		}
		#endregion

		#region TestFinished
		[Test]
		public void TestFinished_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// Unlike an empty or missing FullName, a null result passes through TestFinished
			// without an exception.
			addin.TestFinished(null);
		}

		[Test]
		public void TestFinished_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			// A dotted name passes the checks that the malformed-name tests trip.
			tn.FullName = "ClassName.TestName";
			addin.TestFinished(new TestResult(tn));
		}
		#endregion

		#region TestOutput
		[Test]
		public void TestOutput_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.TestOutput(null);
		}

		[Test]
		public void TestOutput_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.TestOutput(new TestOutput("text", TestOutputType.Log));
		}
		#endregion

		#region TestStarted
		[Test]
		public void TestStarted_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.TestStarted(null);
		}

		[Test]
		public void TestStarted_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			TestName tn = new TestName();
			tn.FullName = "ClassName.TestName";
			addin.TestStarted(tn);
		}
		#endregion

		#region UnhandledException
		[Test]
		public void UnhandledException_Null()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.UnhandledException(null);
		}

		[Test]
		public void UnhandledException_NotNull()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			addin.UnhandledException(new Exception("test exception"));
		}
		#endregion

		#region Full run
		[Test]
		public void Test_NoActionsExecuted()
		{
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			string codeBase = GetType().Assembly.CodeBase;
			string fileName = MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(codeBase);
			addin.RunStarted(fileName, 1);
			TestName tn = new TestName();
			// This names the current method, which carries no recorder attribute. The test passes
			// if the whole sequence of run, suite and test start and finish events throws nothing.
			tn.FullName = GetType().FullName + ".Test_NoActionsExecuted";
			addin.SuiteStarted(tn);
			addin.TestStarted(tn);
			TestResult result = new TestResult(tn);
			// Finished events go in the reverse order of the started ones, and the same result
			// serves for the test, the suite and the run.
			addin.TestFinished(result);
			addin.SuiteFinished(result);
			addin.RunFinished(result);
		}

		/// <summary>
		/// Drives the add-in as the runner does for this method, marked with Xml, Csv and Html in
		/// Append mode: starting from no files, one run must leave one record in each file.
		/// </summary>
		[Test,
		MITEBEX_TestPerformanceRecorderAttribute(
			OutputTargetWriteMode=MITEBEX_TestPerformanceTargetWriteMode.Append,
			OutputTargetFormat=MITEBEX_TestPerformanceTargetFormat.Xml | MITEBEX_TestPerformanceTargetFormat.Csv | MITEBEX_TestPerformanceTargetFormat.Html,
			OutputTarget=TEST_OutputTarget
			)
		]
		public void Test_RecordsEachRunOnce()
		{
			// The descriptor is built from this method, so the three target file names come from
			// its own recorder attribute: Append mode with Xml, Csv and Html together.
			MITEBEX_TestPerformanceDescriptor descriptor = new MITEBEX_TestPerformanceDescriptor((MethodInfo)MethodInfo.GetCurrentMethod());
			string xmlFileName = MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, "xml");
			string csvFileName = MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, "csv");
			string htmlFileName = MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, "html");
			// Deleting first makes each count below start from zero. File.Delete does not throw
			// when the file itself is missing.
			File.Delete(xmlFileName);
			File.Delete(csvFileName);
			File.Delete(htmlFileName);
			MITEBEX_TestPerformanceAddIn addin = GetNewInstance();
			// No suite events are sent here. RunStarted with this assembly's file name is enough
			// for TestFinished to find the method and write all three files.
			addin.RunStarted(MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(GetType().Assembly.CodeBase), 1);
			TestName tn = new TestName();
			tn.FullName = GetType().FullName + ".Test_RecordsEachRunOnce";
			addin.TestStarted(tn);
			TestResult result = new TestResult(tn);
			// Marks the result as passed before it is handed to TestFinished.
			result.Success();
			addin.TestFinished(result);
			// Exactly one testExecution element in the XML means the run was recorded once, not
			// twice.
			Assert.AreEqual(1, Regex.Matches(File.ReadAllText(xmlFileName), "<testExecution>").Count);
			// The header and one row
			Assert.AreEqual(2, File.ReadAllLines(csvFileName).Length);
			// The header row and one row
			Assert.AreEqual(2, Regex.Matches(File.ReadAllText(htmlFileName), "<tr>").Count);
		}
		#endregion

		#endregion

		#endregion
		#region Private static methods

		private static MITEBEX_TestPerformanceAddIn GetNewInstance()
		{
			// A new add-in on every call keeps the assembly cache empty at the start of each test,
			// which the IsNull asserts depend on.
			return new MITEBEX_TestPerformanceAddIn();
		}

		#endregion



	}

}
