namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Lists the allowd write modes regarding the target of the MITEBEX_TestPerformance results
    /// </summary>
    public enum MITEBEX_TestPerformanceTargetWriteMode
    {
        /// <summary>
        /// Overwrites the file
        /// </summary>
        Overwrite,
        /// <summary>
        /// Appends as a new node the result the file
        /// </summary>
        Append
    }
}
