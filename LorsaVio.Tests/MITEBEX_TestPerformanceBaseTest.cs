/*
 * Shared base for the performance tests: it holds the output folder constant used by recorder
 * attributes and a random pause that keeps measured durations above zero.
 */
namespace FenreTix.Classes.Nunit.TestPerformance
{

	#region Namespaces

	using System;


	#endregion



	public abstract class MITEBEX_TestPerformanceBaseTest
	{

		#region Private static fields

		private static Random _rand = new Random((int)DateTime.Now.Ticks);

		#endregion



		#region Protected constant fields

		protected const string TEST_OutputTarget = @"c:\Temp\NunitTestsOut";

		#endregion



		#region Protected static methods

		protected static void RandomSleep()
		{
			// The upper bound of Random.Next is exclusive, so the pause lasts from 100 to 499
			// milliseconds.
			int length = _rand.Next(100, 500);
			System.Threading.Thread.Sleep(length);
		}

		#endregion

	}


}
