namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Lists the allowd kinds of target of the MITEBEX_TestPerformance results
    /// </summary>
    public enum MITEBEX_TestPerformanceTargetKind
    {
        /// <summary>
        /// File system as a target
        /// </summary>
        FileSystem
    }
}
