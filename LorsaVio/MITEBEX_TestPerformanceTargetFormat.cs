using System;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Lists the Output targets allowd for the MITEBEX_TestPerformance results
    /// </summary>
    [Flags]
    public enum MITEBEX_TestPerformanceTargetFormat
    {
        /// <summary>
        /// The RAW Xml Format
        /// </summary>
        Xml = 1,

        /// <summary>
        /// The Csv Comma Separated Values file format
        /// </summary>
        Csv = 2,

        /// <summary>
        /// The Html format
        /// </summary>
        Html = 4
    }
}
