namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Lists the allowd Identification format regarding the target of the MITEBEX_TestPerformance results
    /// </summary>
    public enum MITEBEX_TestPerformanceTargetIdentificationFormat
    {
        /// <summary>
        /// Only the MITEBEX_TestPerformance method name
        /// </summary>
        MethodName,

        /// <summary>
        /// The ClassName plus the method name
        /// </summary>
        ClassNameAndMethodName,

        /// <summary>
        /// The ClassFullName plus the method name
        /// </summary>
        ClassFullNameAndMethodName
    }
}
