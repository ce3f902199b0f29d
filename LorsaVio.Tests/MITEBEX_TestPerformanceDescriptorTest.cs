/*
 * Checks how a descriptor is built from a test method. The method must carry the recorder
 * attribute, whose values the descriptor then exposes, and the descriptor times the test from its
 * construction until EndTime is set. MITEBEX_TestPerformanceDescriptorWriterTest gives every
 * writer fixture two shared scenarios, overwrite and append, which run against the writer each
 * subclass returns from GetWriter. Both scenarios take the MethodInfo of the calling test, so the
 * target file follows that test's own attribute.
 */
namespace FenreTix.Classes.Nunit.TestPerformance
{

	#region Namespaces

	using System;

	using System.Reflection;

	using NUnit.Framework;

	#endregion



	[TestFixture]
	public class MITEBEX_TestPerformanceDescriptorTest : MITEBEX_TestPerformanceBaseTest
	{

		#region Constant fields

		#region Constructor Test Values

		#region TestRecorderAttribute

		private const string TEST_Name = "Test 1";

		private const string TEST_Description = "Test description";

		/// <summary>
		/// Overwrite and Csv differ from the defaults asserted in
		/// MITEBEX_TestPerformanceRecorderAttributeTest (Append and Xml), so matching them below
		/// shows the attribute was read. FileSystem equals the default, so that check alone cannot
		/// show it.
		/// </summary>
		private const MITEBEX_TestPerformanceTargetWriteMode TEST_OutputTargetWriteMode = MITEBEX_TestPerformanceTargetWriteMode.Overwrite;

		private const MITEBEX_TestPerformanceTargetKind TEST_OutputTargetKind = MITEBEX_TestPerformanceTargetKind.FileSystem;

		private const MITEBEX_TestPerformanceTargetFormat TEST_OutputTargetFormat = MITEBEX_TestPerformanceTargetFormat.Csv;

		#endregion

		#endregion

		#endregion



		#region Constructor

		#region Test Methods

		[Test, ExpectedException(typeof(ArgumentException))]
		public void Allocation_NotNull_FailDueToMissingAttribute()
		{
			// This method has only [Test], so building a descriptor from it must throw
			// ArgumentException.
			MethodInfo testMethod = (MethodInfo)MethodInfo.GetCurrentMethod();
			MITEBEX_TestPerformanceDescriptor descriptor = new MITEBEX_TestPerformanceDescriptor(testMethod);
		}

		[Test,
		MITEBEX_TestPerformanceRecorderAttribute(
			TestName=TEST_Name,
			TestDescription=TEST_Description,
			OutputTargetWriteMode=TEST_OutputTargetWriteMode,
			OutputTargetKind=TEST_OutputTargetKind,
			OutputTargetFormat=TEST_OutputTargetFormat,
			OutputTarget=TEST_OutputTarget
			)
		]
		public void Allocation_NotNull_Success()
		{
			MethodInfo testMethod = (MethodInfo)MethodInfo.GetCurrentMethod();
			MITEBEX_TestPerformanceDescriptor descriptor = new MITEBEX_TestPerformanceDescriptor(testMethod);
			// A new descriptor counts as executing until EndTime is set. RandomSleep pauses 100 to
			// 499 ms, which is what lets the ExecutionTime check below pass.
			Assert.IsTrue(descriptor.IsExecuting);
			// Wait at least 1 millisecond
			RandomSleep();
			descriptor.EndTime = DateTime.Now;
			Assert.IsFalse(descriptor.IsExecuting);
			Assert.AreEqual(testMethod, descriptor.TestMethod);
			Assert.Greater(descriptor.ExecutionTime.Ticks, 0);
			Assert.AreEqual(TEST_Name, descriptor.TestMethodAttribute.TestName);
			Assert.AreEqual(TEST_Description, descriptor.TestMethodAttribute.TestDescription);
			Assert.AreEqual(TEST_OutputTargetWriteMode, descriptor.TestMethodAttribute.OutputTargetWriteMode);
			Assert.AreEqual(TEST_OutputTargetKind, descriptor.TestMethodAttribute.OutputTargetKind);
			Assert.AreEqual(TEST_OutputTargetFormat, descriptor.TestMethodAttribute.OutputTargetFormat);
			Assert.AreEqual(TEST_OutputTarget, descriptor.TestMethodAttribute.OutputTarget);
		}

		[Test, ExpectedException(typeof(ArgumentNullException))]
		public void Allocation_Null()
		{
			// A null method must be rejected with ArgumentNullException.
			MITEBEX_TestPerformanceDescriptor descriptor = new MITEBEX_TestPerformanceDescriptor(null);
		}
		#endregion

		#endregion

	}



	public abstract class MITEBEX_TestPerformanceDescriptorWriterTest : MITEBEX_TestPerformanceBaseTest
	{

		#region Protected constants fields

		/// <summary>
		/// How many writes an append test makes.
		/// </summary>
		protected const int TEST_REPEAT_APPEND_COUNT = 10;

		#endregion



		#region Protected abstract methods

		/// <summary>
		/// Each writer fixture returns its own writer here, and that writer's FileExtension also
		/// decides which target file the scenarios check.
		/// </summary>
		protected abstract MITEBEX_TestPerformanceDescriptorWriter GetWriter();

		#endregion



		#region Protected methods

		protected void TestOverwrite(MethodInfo mi)
		{
			MITEBEX_TestPerformanceDescriptor tpd = new MITEBEX_TestPerformanceDescriptor(mi);
			RandomSleep();
			tpd.EndTime = DateTime.Now;
			MITEBEX_TestPerformanceDescriptorWriter writer = GetWriter();
			// The path comes from the descriptor's attribute and the writer's extension; the
			// Exists asserts after Write confirm it is the file Write produces.
			string fullName = MITEBEX_TestPerformanceUtils.GetTargetFileName(tpd, writer.FileExtension);
			// Removing the file first means the Exists check after the first Write shows that
			// Write created it.
			if (System.IO.File.Exists(fullName))
			{
				System.IO.File.Delete(fullName);
			}
			Assert.IsFalse(System.IO.File.Exists(fullName));
			writer.Write(tpd);
			Assert.IsTrue(System.IO.File.Exists(fullName));
			// Ensure we can do more than 1 write
			writer.Write(tpd);
			Assert.IsTrue(System.IO.File.Exists(fullName));
		}

		/// <summary>
		/// Writes the descriptor TEST_REPEAT_APPEND_COUNT times, starting from no file; each write
		/// must keep the earlier ones, so the target file grows every time.
		/// </summary>
		protected void TestAppend(MethodInfo mi)
		{
			MITEBEX_TestPerformanceDescriptor tpd = new MITEBEX_TestPerformanceDescriptor(mi);
			RandomSleep();
			tpd.EndTime = DateTime.Now;
			MITEBEX_TestPerformanceDescriptorWriter writer = GetWriter();
			string fullName = MITEBEX_TestPerformanceUtils.GetTargetFileName(tpd, writer.FileExtension);
			// No Exists check is needed here, because File.Delete does not throw for a missing
			// file. The length then starts at 0, so the first write only has to leave a non-empty
			// file.
			System.IO.File.Delete(fullName);
			long length = 0;
			for (int i = 0; i < TEST_REPEAT_APPEND_COUNT; i++)
			{
				writer.Write(tpd);
				long newLength = new System.IO.FileInfo(fullName).Length;
				// The check is strictly greater: with TEST_REPEAT_APPEND_COUNT at 10, the size
				// must rise on every one of the ten writes, which rules out a writer that replaces
				// the file.
				Assert.Greater(newLength, length);
				length = newLength;
			}
		}

		#endregion

	}


}
