using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using NUnit.Core;
using NUnit.Core.Extensibility;
using LorsaVio.Properties;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    #region NUnit Extensions

    /// <summary>
    /// Report an XML file witht the Nunit executed test
    /// </summary>
    [NUnitAddin(Name = "Example Author: Test Performance Extension")]
    public sealed class MITEBEX_TestPerformanceAddIn : IAddin, EventListener
    {
        #region Fields

        /// <summary>
        /// List of assemblies cached at the beginning of the test execution
        /// </summary>
        List<Assembly> _assembliesCache = new List<Assembly>();

        /// <summary>
        /// List of the running MITEBEX_TestPerformanceDescriptor
        /// </summary>
        MITEBEX_TestPerformanceDescriptorList _runningTests =
            new MITEBEX_TestPerformanceDescriptorList();

        /// <summary>
        /// List of the MITEBEX_TestPerformanceDescriptorWriters
        /// </summary>
        private readonly MITEBEX_TestPerformanceDescriptorWriterList _writers = new MITEBEX_TestPerformanceDescriptorWriterList();
        #endregion


        /// <summary>
        /// CTOR
        /// </summary>
        public MITEBEX_TestPerformanceAddIn()
        {
            // There is one writer per single format flag. TestFinished tests each key against the
            // attribute's flags, so a new format needs both a new flag bit and an entry here.
            _writers.Add(MITEBEX_TestPerformanceTargetFormat.Xml, new MITEBEX_TestPerformanceDescriptorWriterXml());
            _writers.Add(MITEBEX_TestPerformanceTargetFormat.Csv, new MITEBEX_TestPerformanceDescriptorWriterCsv());
            // The HTML writer writes the XML itself, so TestFinished skips the XML writer when Html
            // is selected, and each run is recorded once.
            _writers.Add(MITEBEX_TestPerformanceTargetFormat.Html, new MITEBEX_TestPerformanceDescriptorWriterHTML());
        }

        #region IAddin Members

        /// <summary>
        /// Installs the addin into a host
        /// </summary>
        /// <param name="host">Extension host to install the addin into</param>
        /// <returns>True if we installed correctly. False otherwise</returns>
        public bool Install(IExtensionHost host)
        {
            if (host == null)
                throw new ArgumentNullException("host");

            // Returning false when the host has no EventListeners point reports that installation
            // failed, and nothing is hooked.
            IExtensionPoint listeners = host.GetExtensionPoint("EventListeners");

            if (listeners == null)
                return false;

            listeners.Install(this);

            return true;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Gets a cached assembly given the code base
        /// </summary>
        /// <param name="codeBase">The codtbase of the assembly to search within cache</param>
        /// <returns>An assembly if any in cache with the signature, null otherwise</returns>
        public Assembly GetCachedAssemblyByCodeBase(string codeBase)
        {
            foreach (Assembly assembly in _assembliesCache)
            {
                // Comparison uses the current culture and ignores case. Codebases in different
                // forms for the same file do not match.
                if (assembly.CodeBase.Equals(codeBase, StringComparison.CurrentCultureIgnoreCase))
                    return assembly;

            }
            return null;
        }

        /// <summary>
        /// Gets a cached assembly given the assembly file name
        /// </summary>
        /// <param name="fileName">The file name of the assembly to search within cache</param>
        /// <returns>An assembly if any in cache with the signature, null otherwise</returns>
        public Assembly GetCachedAssemblyByFileName(string fileName)
        {
            foreach (Assembly assembly in _assembliesCache)
            {
                // Throws NullReferenceException if fileName differs and an assembly's codebase is
                // null.
                if (MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(assembly.CodeBase).
                    Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
                    return assembly;

            }
            return null;
        }

        #endregion

        #region Private methods
        private static void Log(String context, params object[] parameters)
        {
            string msg = context + ": " + Environment.NewLine;
            int i = 0;
            while (i < parameters.Length)
            {
                object ob = parameters[i];
                if (ob == null)
                {
                    msg += "    " + i + "->{NULL}";
                }
                else
                {
                    msg += "    " + i + "->" + ob.ToString();
                }
                i++;
            }
            msg += Environment.NewLine;

            // Messages go to both an attached debugger and the console. Callers only log when a
            // debugger is attached.
            Debugger.Log(1, "", msg);
            Console.WriteLine(msg);
        }

        /// <summary>
        /// Ensures a given assembly exists on the cache
        /// </summary>
        /// <param name="assemblyFileNameOrCodeBase">The assembly file name or codebase on which check for caching</param>
        /// <returns>if assembly is found into cache then returns the assembly, otherwise returns the added assembly</returns>
        private Assembly EnsureCacheAssembly(string assemblyFileNameOrCodeBase)
        {
            try
            {
                // Throws for a null name. The catch below swallows that and every other failure,
                // returning null.
                string assemblyFileName = MITEBEX_TestPerformanceUtils.GetFileNameFromCodeBase(assemblyFileNameOrCodeBase);
                //Checks if exists in cache already
                Assembly assembly = GetCachedAssemblyByFileName(assemblyFileName);
                if (assembly != null)
                    return assembly;
                //Adds to cache
                if (assemblyFileName.EndsWith(".dll", StringComparison.CurrentCultureIgnoreCase) ||
                    assemblyFileName.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                {
                    //Adds to cache
                    var ret = Assembly.LoadFile(assemblyFileName);
                    _assembliesCache.Add(ret);
                    return ret;
                }
                return null;
            }
            catch (Exception ex)
            {
                Log("AddSession", ex);
                return null;
            }

        }
        #endregion

        #region EventListener Members

        /// <summary>
        /// A TestRunner notifies the EventListener that a run is beginning.
        /// </summary>
        /// <param name="name">The name of the run.</param>
        /// <param name="testCount">The count of test cases to be executed.</param>
        public void RunStarted(string name, int testCount)
        {
            if (Debugger.IsAttached)
                Log("RunStarted", name, testCount);
            //Adds the runner assembly
            EnsureCacheAssembly(name);
        }

        /// <summary>
        /// A TestRunner notifies that a run has completed. Exception can be specified if the test run has been aborted.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void RunFinished(Exception exception)
        {
            if (Debugger.IsAttached)
                Log("RunFinished", exception);
        }

        /// <summary>
        /// A TestRunner notifies that a run has completed.
        /// </summary>
        /// <param name="result">The result.</param>
        public void RunFinished(TestResult result)
        {
            if (Debugger.IsAttached)
                Log("RunFinished", result.FullName, result.HasResults, result.AssertCount, result.Description,
                    result.Executed, result.FailureSite);
        }

        /// <summary>
        /// A TestRunner notifies of an EventListener that a suite or fixture test run is begining
        /// </summary>
        /// <param name="testName">The name of case, suite or fixture being started.</param>
        public void SuiteStarted(TestName testName)
        {
            if (testName != null)
            {
                if (Debugger.IsAttached)
                    Log("SuiteStarted", testName.FullName, testName.Name, testName.RunnerID,
                    testName.TestID, testName.UniqueName);
                // Only suites whose full name is a .dll or .exe path add to the cache. Other
                // suites are ignored silently.
                EnsureCacheAssembly(testName.FullName);
            }
            else
            {
                if (Debugger.IsAttached)
                    Log("SuiteStarted");
            }
        }

        /// <summary>
        /// A TestRunner notifies of an EventListener that a suite or fixture test run has completed.
        /// </summary>
        /// <param name="result">The result of the fixture tests run.</param>
        public void SuiteFinished(TestResult result)
        {
            if (Debugger.IsAttached)
                Log("SuiteFinished", result.FullName, result.HasResults, result.AssertCount, result.Description,
                result.Executed, result.FailureSite);
        }

        /// <summary>
        /// A TestRunner notifies of an EventListener that a test case is about to begin.
        /// </summary>
        /// <param name="testName">The name of the test case that this notification is for.</param>
        public void TestStarted(TestName testName)
        {
            if (testName != null)
            {
                if (Debugger.IsAttached)
                    Log("TestStarted", testName.FullName, testName.Name, testName.RunnerID,
                    testName.TestID, testName.UniqueName);

                //Forcibly adds to current methods being executed
                var mi = MITEBEX_TestPerformanceUtils.GetMethodInfo(testName.FullName, _assembliesCache);
                if (mi != null)
                {
                    if (MITEBEX_TestPerformanceUtils.GetPerformanceAttribute(mi) != null)
                    {
                        // StartTime is taken when the descriptor is built, so setup work done
                        // after this event is included in the timing.
                        var test = new MITEBEX_TestPerformanceDescriptor(mi);
                        // Duplicates are not checked. A second start of the same method before it
                        // finishes adds another entry, and only the first is used and removed.
                        _runningTests.Add(test);
                    }
                }
            }
            else
            {
                if (Debugger.IsAttached)
                    Log("TestStarted");
            }

        }

        /// <summary>
        /// A TestRunner notifies of an EventListener that a test case is about to terminates.
        /// </summary>
        /// <param name="result">TestResult.</param>
        public void TestFinished(TestResult result)
        {
            if (result != null)
            {
                if (Debugger.IsAttached)
                    Log("TestFinished", result.FullName, result.HasResults, result.AssertCount, result.Description,
                result.Executed, result.FailureSite);

                //Check for test executed
                if (result.Executed)
                {
                    //Check for target method, and if exists, then write the results
                    var mi = MITEBEX_TestPerformanceUtils.GetMethodInfo(result.FullName, _assembliesCache);
                    if (mi != null)
                    {
                        //Forcibly completes execution time
                        var td = _runningTests.GetItem(mi);
                        if (td != null)
                        {
                            // The end time is taken before writing, so file I/O is not counted in
                            // the elapsed time.
                            td.EndTime = DateTime.Now;
                            // Removal is by method name, so it drops the first matching entry, the
                            // same one GetItem returned. It comes before the writers, so a writer
                            // that throws leaves no stale entry for a later run.
                            _runningTests.Remove(mi);
                            var formats = td.TestMethodAttribute.OutputTargetFormat;
                            if ((formats & MITEBEX_TestPerformanceTargetFormat.Html) == MITEBEX_TestPerformanceTargetFormat.Html)
                                formats &= ~MITEBEX_TestPerformanceTargetFormat.Xml;
                            foreach (var writer in _writers)
                            {
                                // Checks whether the writer's flag is present in the attribute's
                                // combined flags.
                                if ((formats & writer.Key) == writer.Key)
                                {
                                    // An exception from a writer escapes to the runner and
                                    // skips the remaining writers.
                                    writer.Value.Write(td);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A test started but not executed, such as an ignored one, drops its running
                    // descriptor, so a later run does not take its start time.
                    var mi = MITEBEX_TestPerformanceUtils.GetMethodInfo(result.FullName, _assembliesCache);
                    if (mi != null)
                        _runningTests.Remove(mi);
                }
            }
            else
            {
                if (Debugger.IsAttached)
                    Log("TestFinished");
            }
        }

        /// <summary>
        /// A TestRunner sends output from a currently running test to event listener
        /// </summary>
        /// <param name="testOutput"></param>
        public void TestOutput(TestOutput testOutput)
        {
        }

        /// <summary>
        /// A TestRunner notifies that an Exception has been thrown. This will not 
        /// occur under normal circumstances, since the Test will catch any 
        /// exceptions and report errors. A problem can occur in TearDown and
        /// should be reported with this notification.
        /// </summary>
        /// <param name="exception">The exception that is causing the error. </param>
        public void UnhandledException(Exception exception)
        {
            if (Debugger.IsAttached)
                Log("UnhandledException", exception);
        }
        #endregion
    }
    #endregion
}
