using System;
using System.Reflection;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a descriptor class related to a MITEBEX_TestPerformanceRecorderAttribute
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptor
    {
        #region Private fields
        private MethodInfo _testMethod = null;
        private MITEBEX_TestPerformanceRecorderAttribute _attribute = null;
        #region Cached properties
        private string _testMethodFullName = null;
        private string _testMethodName = null;
        private string _testMethodClassName = null;
        private string _testMethodClassFullName = null;
        private string _testMethodClassNamespace = null;
        #endregion

        #region Performance details

        /// <summary>
        /// The start time is set when the object is created, in local time. A clock change while a
        /// test runs skews the elapsed time.
        /// </summary>
        private DateTime _startTime = DateTime.Now;
        /// <summary>
        /// MaxValue marks that the test is still running. IsExecuting depends on this exact value.
        /// </summary>
        private DateTime _endTime = DateTime.MaxValue;
        #endregion
        #endregion
        #region Public methods
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="mi">The testMethod wrapped by this instance</param>
        public MITEBEX_TestPerformanceDescriptor(MethodInfo mi)
        {
            if (mi == null)
                throw new ArgumentNullException("mi", "Cannot use a null " + typeof(MethodInfo).FullName + " reference");

            _testMethod = mi;
            // Throws if the method has no declaring type, so descriptors only exist for methods on
            // a type.
            _testMethodFullName = MITEBEX_TestPerformanceUtils.GetMethodFullName(_testMethod);
            //Caches methodData
            _testMethodName = _testMethod.Name;
            _testMethodClassName = _testMethod.DeclaringType.Name;
            _testMethodClassFullName = _testMethod.DeclaringType.FullName;
            _testMethodClassNamespace = _testMethod.DeclaringType.Namespace;
            // The attribute is read once and kept. Writers use this copy for write mode and
            // format.
            _attribute = MITEBEX_TestPerformanceUtils.GetPerformanceAttribute(_testMethod);
            if (_attribute == null)
                throw new ArgumentException("The given method is not marked with the mandatory attribute " + typeof(MITEBEX_TestPerformanceRecorderAttribute).FullName);

        }

        #endregion
        #region Public properties
        /// <summary>
        /// Gets the MethodInfo
        /// </summary>
        public MethodInfo TestMethod
        {
            get { return _testMethod; }
        }

        /// <summary>
        /// Gets the full name of the wrapped method (including class name and namespace)
        /// </summary>
        public string TestMethodFullName
        {
            get { return _testMethodFullName; }
        }

        /// <summary>
        /// Gets the name of the wrapped method
        /// </summary>
        public string TestMethodName
        {
            get { return _testMethodName; }
        }
        /// <summary>
        /// Gets the name of the class of the wrapped method in TestMethod
        /// </summary>
        public string TestMethodClassName
        {
            get { return _testMethodClassName; }
        }
        /// <summary>
        /// Gets the name of the full class (namespace + classname) of the wrapped method in TestMethod
        /// </summary>
        public string TestMethodClassFullName
        {
            get { return _testMethodClassFullName; }
        }
        /// <summary>
        /// Gets the namespace of the class of the wrapped method in TestMethod
        /// </summary>
        public string TestMethodClassNamespace
        {
            get { return _testMethodClassNamespace; }
        }

        /// <summary>
        /// Gets the MethodInfo MITEBEX_TestPerformanceRecorderAttribute
        /// </summary>
        public MITEBEX_TestPerformanceRecorderAttribute TestMethodAttribute
        {
            get { return _attribute; }
        }

        /// <summary>
        /// Gets teh date and time where the method execution started.
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
        }
        /// <summary>
        /// Gets the date and time where the method ended. DateTime.MaxValue if the method still executing
        /// </summary>
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// Gets the TimeSpan containing the elapsed time, intended as EndTime-StartTime
        /// </summary>
        public TimeSpan ExecutionTime
        {
            // While the test is running, this is MaxValue minus the start time, a very large span
            // and not a real duration.
            get { return _endTime - _startTime; }
        }

        /// <summary>
        /// Gets the running status of the test method
        /// </summary>
        public bool IsExecuting
        {
            get { return _endTime == DateTime.MaxValue; }
        }
        #endregion

        #region Public overrides methods

        /// <summary>
        /// Represents a string containing the test execution details
        /// </summary>
        /// <returns>The string representing the test</returns>
        public override string ToString()
        {
            return "Test method " + TestMethodFullName + " started on " + _startTime +
                                   (IsExecuting ? " and still executing" : " and ended on " + _endTime + " (elapsed time=" + ExecutionTime + ")");
        }

        /// <summary>
        /// Determine if the wrapped method in the given descriptor in obj matches with this wrapped method.
        /// </summary>
        /// <param name="obj">The other MITEBEX_TestPerformanceDescriptor that wraps the method to check for match</param>
        /// <returns>true if this instance wrapps a method that is the same of the method wrapped by obj.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj is MITEBEX_TestPerformanceDescriptor)
            {
                MITEBEX_TestPerformanceDescriptor test = (MITEBEX_TestPerformanceDescriptor)obj;
                // Equality is by full method name only, consistent with GetHashCode and with
                // lookups in the list.
                return test.TestMethodFullName == this.TestMethodFullName;
            }
            return false;
        }

        /// <summary>
        /// Generates an hash code valuefor the current wrapped mehtod.
        /// </summary>
        /// <returns>the hash code value</returns>
        public override int GetHashCode()
        {
            return TestMethodFullName.GetHashCode();
        }
        #endregion
    }
}
