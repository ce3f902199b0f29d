using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Utility class for common testing purposes
    /// </summary>
    public sealed class MITEBEX_TestPerformanceUtils
    {
        #region Public methods

        /// <summary>
        /// Gets the full name of the given MethodInfo
        /// </summary>
        /// <param name="mi">The mehtodInfo</param>
        /// <returns>A string containing the full name of the method</returns>
        internal static string GetMethodFullName(MethodInfo mi)
        {
            // Throws for null here. A method with no declaring type would fail in the
            // concatenation instead.
            if (mi == null)
                throw new ArgumentNullException("mi", "Cannot get the full name of a null method");

            // Example: method Run on type A.B.C gives "A.B.C.Run". Nested types keep their '+'
            // from FullName.
            return mi.DeclaringType.FullName + "." + mi.Name;
        }

        /// <summary>
        /// Gets the test Performance Attribute instance for the given methodInfo. Returns null if the given MethodInfo hasn't defined the attribute
        /// </summary>
        /// <param name="mi">The method to get the attribute from</param>
        /// <returns>MITEBEX_TestPerformanceRecorderAttribute defined on the given method, null otherwise</returns>
        internal static MITEBEX_TestPerformanceRecorderAttribute GetPerformanceAttribute(MethodInfo mi)
        {
            // Inherited attributes count, because inherit is true. AllowMultiple is false, so at
            // most one is returned and index 0 is enough.
            object[] attributes = mi.GetCustomAttributes(typeof(MITEBEX_TestPerformanceRecorderAttribute), true);
            MITEBEX_TestPerformanceRecorderAttribute performanceAtt = null;
            if (attributes != null && attributes.Length > 0)
            {
                performanceAtt = (MITEBEX_TestPerformanceRecorderAttribute)attributes[0];
            }
            return performanceAtt;
        }

        /// <summary>
        /// Gets the target file name, built from the performance attribute given by the descriptor
        /// </summary>
        /// <param name="descriptor">The descriptor from which build the target file name</param>
        /// <param name="fileExtension">The file extension to be given to the returned string</param>
        /// <returns>a string representing the full path of the output file to be created.</returns>
        public static string GetTargetFileName(MITEBEX_TestPerformanceDescriptor descriptor, string fileExtension)
        {
            if (descriptor == null)
                throw new ArgumentNullException("descriptor", "Cannot get the target file name for a null descriptor");

            // The attribute is read again from the method here rather than taken from
            // descriptor.TestMethodAttribute. The folder comes from this copy, and the
            // identification format comes from the descriptor's copy.
            var perfAttr = MITEBEX_TestPerformanceUtils.GetPerformanceAttribute(descriptor.TestMethod);
            if (perfAttr == null)
            {
                throw new ArgumentException(
                    "Cannot get the target file name for the method " + descriptor.TestMethodFullName + ", since the method doesn't contains the attribute " +
                                typeof(MITEBEX_TestPerformanceRecorderAttribute).FullName);
            }            //Resolves the target folder
            string targetFolderName = "";
            // A null or whitespace-only OutputTarget means the test assembly's folder is used. A
            // relative path resolves against the process's current directory.
            if (perfAttr.OutputTarget != null && perfAttr.OutputTarget.Trim().Length > 0)
            {
                if (!Directory.Exists(perfAttr.OutputTarget))
                {
                    // Creating the folder here makes the target writable before any writer opens a
                    // file. This fails if the path is invalid or access is denied.
                    DirectoryInfo newFolder = Directory.CreateDirectory(perfAttr.OutputTarget);
                    targetFolderName = newFolder.FullName;
                }
                else
                {
                    targetFolderName = (new DirectoryInfo(perfAttr.OutputTarget)).FullName;
                }
            }
            else
            {
                //Uses the assembly folder as default target folder
                string codeBase = descriptor.TestMethod.DeclaringType.Assembly.Location;
                targetFolderName = (new FileInfo(codeBase)).Directory.FullName;
            }
            //Identifies the target in descriptor
            string targetId = ""; //it will contains the text based on target file
            // The identification format decides how unique the file name is. With MethodName,
            // same-named tests in different classes share one file and mix their history.
            switch (descriptor.TestMethodAttribute.OutputTargetIdentificationFormat)
            {
                case MITEBEX_TestPerformanceTargetIdentificationFormat.ClassFullNameAndMethodName:
                    targetId = descriptor.TestMethodClassFullName + "." + descriptor.TestMethodName;
                    break;
                case MITEBEX_TestPerformanceTargetIdentificationFormat.ClassNameAndMethodName:
                    targetId = descriptor.TestMethodClassName + "." + descriptor.TestMethodName;
                    break;
                case MITEBEX_TestPerformanceTargetIdentificationFormat.MethodName:
                    targetId = descriptor.TestMethodName;
                    break;
                default:
                    throw new ArgumentException(
                            @"Cannot determine the output file name because the value of descriptor.TestMethodAttribute.OutputTargetIdentificationFormat (" +
                            descriptor.TestMethodAttribute.OutputTargetIdentificationFormat + ") is not supported", "descriptor");
            }
            // Example: folder C:\out, class A.B.C, method Run and extension xml give
            // C:\out\A.B.C.Run.xml.
            string targetFileName = System.IO.Path.Combine(targetFolderName, targetId + "." + fileExtension);
            return new FileInfo(targetFileName).FullName;
        }

        /// <summary>
        /// Gets the MethodInfo from the given method full qualified name (namespace.className.methodName). Supports also Unit testing generated methods
        /// </summary>
        /// <param name="methodFullName">The full name of the method</param>
        /// <param name="assembliesCache">The list of Assemblies to search the method within</param>
        /// <returns>The corresponding MethodInfo, null if no type is found; throws ArgumentException on an invalid name</returns>
        internal static MethodInfo GetMethodInfo(string methodFullName, List<Assembly> assembliesCache)
        {
            //Get the portion of methodFullName that contains the method name and class name
            if (methodFullName == null || methodFullName.Trim().Equals(string.Empty))
                throw new ArgumentException("Cannot get the method info for an invalid method name", "methodFullName");
            // With no dot, LastIndexOf returns -1, so the whole string becomes the method name.
            string methodName = methodFullName.Substring(methodFullName.LastIndexOf('.') + 1); //Method name
            if (methodName == null || methodName.Trim().Equals(string.Empty))
                throw new ArgumentException("Cannot get the method info, cause the given method full name doesn't contain a method name", "methodFullName");
            // With no dot, the length is -1 and Substring throws ArgumentOutOfRangeException
            // before the check below runs.
            string typeFullName = methodFullName.Substring(0, methodFullName.LastIndexOf('.')); //Type name

            if (typeFullName == null || typeFullName.Trim().Equals(string.Empty))
                throw new ArgumentException("Cannot get the method info, cause the given method full name doesn't contain a class name", "methodFullName");

            //Iterate over the list of cached assemblies until to find the relative Type
            foreach (var assembly in assembliesCache)
            {
                // Lookup is case sensitive and does not throw. The first assembly that has the
                // type wins, even if its method lookup then fails.
                Type type = assembly.GetType(typeFullName, false, false);
                if (type != null)
                {
                    // GetMethod by name alone finds public methods only. It throws
                    // AmbiguousMatchException when the name is overloaded.
                    MethodInfo mi = type.GetMethod(methodName);
                    return mi;
                }
            }
            return null;
        }


        /// <summary>
        /// Gets a filename from a given assembly cosebase. Specifically removes the Uri scheme and, on Windows, replaces the forwards slashes with backslashes.
        /// </summary>
        /// <param name="assemblyCodeBase">The codebase of the Assembly</param>
        /// <returns>A string containing the filename of the assembly. Null if the inpiut String is null</returns>
        public static string GetFileNameFromCodeBase(string assemblyCodeBase)
        {
            if (assemblyCodeBase == null) return null;
            // Where the separator is '/', the local path keeps its leading '/' and its slashes.
            if (Path.DirectorySeparatorChar == '/') return assemblyCodeBase.Replace("file://", "");
            return assemblyCodeBase.Replace("file:///", "").Replace("/", @"\");
        }
        #endregion
    }
}
