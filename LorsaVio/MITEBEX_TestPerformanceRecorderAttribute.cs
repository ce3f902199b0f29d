using System;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Marks the method which requires to have its execution time measured
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class MITEBEX_TestPerformanceRecorderAttribute : Attribute
    {
        private string _testName = null;
        private string _testDescription = null;
        private string _outputTarget = null;
        /// <summary>
        /// The defaults are Append, Xml only, ClassFullNameAndMethodName and FileSystem. A bare
        /// attribute gives one XML history file per fully named method.
        /// </summary>
        private MITEBEX_TestPerformanceTargetWriteMode _outputTargetWriteMode = MITEBEX_TestPerformanceTargetWriteMode.Append;
        private MITEBEX_TestPerformanceTargetFormat _outputTargetFormat = MITEBEX_TestPerformanceTargetFormat.Xml;
        private MITEBEX_TestPerformanceTargetIdentificationFormat _outputTargetIdentificationFormat = MITEBEX_TestPerformanceTargetIdentificationFormat.ClassFullNameAndMethodName;
        private MITEBEX_TestPerformanceTargetKind _outputTargetKind = MITEBEX_TestPerformanceTargetKind.FileSystem;

        /// <summary>
        /// Create a new MITEBEX_TestPerformanceRecorderAttribute instance with default values
        /// </summary>
        public MITEBEX_TestPerformanceRecorderAttribute()
        {
        }

        /// <summary>
        /// Create a new MITEBEX_TestPerformanceRecorderAttribute instance setting a test name and description
        /// </summary>
        /// <param name="testName">The string expliciting the name of the unit test</param>
        /// <param name="description">The string expliciting the description of the unit test</param>
        public MITEBEX_TestPerformanceRecorderAttribute(string testName, string description)
            : this()
        {
            // Sets only the name and description. All output settings keep their defaults unless
            // named properties are set on the attribute.
            _testName = testName;
            _testDescription = description;
        }
        #region Public properties
        /// <summary>
        /// Gets or sets Test name
        /// </summary>
        public string TestName
        {
            get { return _testName; }
            set { _testName = value; }
        }
        /// <summary>
        /// Gets or sets description of test
        /// </summary>
        public string TestDescription
        {
            get { return _testDescription; }
            set { _testDescription = value; }
        }
        #region Target Configuration

        /// <summary>
        /// Gets or sets the output target folder. 
        /// </summary>
        public string OutputTarget
        {
            get { return _outputTarget; }
            set { _outputTarget = value; }
        }
        /// <summary>
        /// Gets or sets the write mode to the target specified by OutputTarget and OutputTargetKind . 
        /// </summary>
        public MITEBEX_TestPerformanceTargetWriteMode OutputTargetWriteMode
        {
            get { return _outputTargetWriteMode; }
            set { _outputTargetWriteMode = value; }
        }
        /// <summary>
        /// Gets or sets the file format of the output. 
        /// </summary>
        public MITEBEX_TestPerformanceTargetFormat OutputTargetFormat
        {
            // This is a Flags value, so formats can be combined. For example, Xml | Html writes
            // both.
            get { return _outputTargetFormat; }
            set { _outputTargetFormat = value; }
        }
        /// <summary>
        /// Gets or sets how to uniquely identify the target output file. 
        /// </summary>
        public MITEBEX_TestPerformanceTargetIdentificationFormat OutputTargetIdentificationFormat
        {
            get { return _outputTargetIdentificationFormat; }
            set { _outputTargetIdentificationFormat = value; }
        }

        /// <summary>
        /// Gets or sets the kind of the output target. 
        /// </summary>
        public MITEBEX_TestPerformanceTargetKind OutputTargetKind
        {
            // FileSystem is the only kind, and no writer shown reads this value.
            get { return _outputTargetKind; }
            set { _outputTargetKind = value; }
        }
        #endregion
        #endregion
    }
}
