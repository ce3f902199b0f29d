using System.Xml.Xsl;
using System.Xml.XPath;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Abstract class for a class that can write MITEBEX_TestPerformanceDescriptor description
    /// </summary>
    public abstract class MITEBEX_TestPerformanceDescriptorWriter
    {
        #region Abstract methods
        /// <summary>
        /// Abstract method to be implemented
        /// </summary>
        /// <param name="descriptor">The MITEBEX_TestPerformanceDescriptor to be described</param>
        /// <returns>A string representing the file path where the description of 
        /// the descriptor has been written.</returns>
        public abstract string Write(MITEBEX_TestPerformanceDescriptor descriptor);
        #endregion

        #region Public abstract properties
        /// <summary>
        /// Gets a string representing the file extension of the created file
        /// </summary>
        public abstract string FileExtension
        {
            // Used by the shared file-name helper as the extension after the dot, so each writer's
            // value must differ or their outputs overwrite one another.
            get;
        }
        #endregion
    }
}
