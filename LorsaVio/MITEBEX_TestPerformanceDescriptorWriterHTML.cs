using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Reflection;
using LorsaVio.Properties;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a class that can write MITEBEX_TestPerformanceDescriptor description as an HTML file
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptorWriterHTML : MITEBEX_TestPerformanceDescriptorWriter
    {
        /// <summary>
        /// The HTML is made from the XML file on disk, so this writer also creates or updates the
        /// XML file even if only Html was requested.
        /// </summary>
        private MITEBEX_TestPerformanceDescriptorWriterXml _xmlWriter = new MITEBEX_TestPerformanceDescriptorWriterXml();

        #region Public properties
        /// <summary>
        /// Gets a string representing the file extension of the created file
        /// </summary>
        public override string FileExtension
        {
            get
            {
                return "html";
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Writes the content of a MITEBEX_TestPerformanceDescriptor object describing its file in HTML format
        /// </summary>
        /// <param name="descriptor">The MITEBEX_TestPerformanceDescriptor to be described</param>
        /// <returns>A string representing the HTML file path</returns>
        public override string Write(MITEBEX_TestPerformanceDescriptor descriptor)
        {
            //Write the XML
            _xmlWriter.Write(descriptor);
            //Gets the XML filename
            string xmlFileName = _xmlWriter.GetXmlFileName(descriptor);
            //Loads the XSLT
            XmlDocument xslt = new XmlDocument();
            // The stylesheet is read from the embedded resource on every call and is never cached.
            xslt.LoadXml(GetStyleSheetContent());
            //Transforms
            XslCompiledTransform myXslTransform = new XslCompiledTransform();
            myXslTransform.Load(xslt);
            string htmlFileName = MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, FileExtension);
            // Deleting first keeps an earlier HTML file from outliving the transform. The file
            // does not exist if reading the XML throws.
            File.Delete(htmlFileName);
            // The transform reads the whole XML history, so under Append the HTML shows every
            // recorded run. The XML is read as a file, not as a URI, so a folder name holding a
            // backslash is kept where the separator is '/'.
            XmlReader xmlReader = XmlReader.Create(new StringReader(File.ReadAllText(xmlFileName)));
            using (XmlWriter htmlWriter = XmlWriter.Create(htmlFileName, myXslTransform.OutputSettings))
                myXslTransform.Transform(xmlReader, htmlWriter);
            return htmlFileName;
        }

        #endregion

        #region Private methods
        static string GetStyleSheetContent()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // The name must match the embedded resource's manifest name exactly. If it does not,
            // GetManifestResourceStream returns null and the StreamReader constructor throws.
            TextReader txtReader = new StreamReader(asm.GetManifestResourceStream("LorsaVio.FenreTix.Resources.NUnit.TestPerformance.MITEBEX_TestPerformanceDescriptorWriterHTML.xsl"));
            string styleSheetContent = txtReader.ReadToEnd();
            // The reader is not closed if ReadToEnd throws.
            txtReader.Close();
            return styleSheetContent;
        }
        #endregion
    }
}
