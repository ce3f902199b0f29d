using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Globalization;
using System.IO;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a class that can write MITEBEX_TestPerformanceDescriptor description as an Xml file
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptorWriterXml : MITEBEX_TestPerformanceDescriptorWriter
    {
        #region Public properties
        /// <summary>
        /// Gets a string representing the file extension of the created file
        /// </summary>
        public override string FileExtension
        {
            get
            {
                return "xml";
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Writes the content of a MITEBEX_TestPerformanceDescriptor object describing its file in Xml format
        /// </summary>
        /// <param name="descriptor">The MITEBEX_TestPerformanceDescriptor to be described</param>
        /// <returns>A string representing the Xml file path</returns>
        public override string Write(MITEBEX_TestPerformanceDescriptor descriptor)
        {
            var xmlFileName = GetXmlFileName(descriptor);
            //Init the file
            XmlDocument dom = new XmlDocument();
            // The root carries the method identity, and each run is one testExecution child.
            // Append relies on this layout to add children to DocumentElement.
            var testExecHistoryEl = dom.CreateElement("testExecutionHistory"); dom.AppendChild(testExecHistoryEl);
            //Write the class name and namespace
            XmlAttribute nsAtt = dom.CreateAttribute("ns"); nsAtt.InnerText = descriptor.TestMethodClassNamespace;
            testExecHistoryEl.Attributes.Append(nsAtt);
            XmlAttribute classNameAtt = dom.CreateAttribute("className"); classNameAtt.InnerText = descriptor.TestMethodClassName;
            testExecHistoryEl.Attributes.Append(classNameAtt);
            //Write the method details
            XmlAttribute methodNameAtt = dom.CreateAttribute("methodName"); methodNameAtt.InnerText = descriptor.TestMethodName;
            testExecHistoryEl.Attributes.Append(methodNameAtt);
            // TestName and TestDescription are null when the attribute's parameterless constructor
            // was used.
            XmlAttribute testNameAtt = dom.CreateAttribute("testName"); testNameAtt.InnerText = descriptor.TestMethodAttribute.TestName;
            testExecHistoryEl.Attributes.Append(testNameAtt);
            XmlAttribute testDescriptionAtt = dom.CreateAttribute("testDescription"); testDescriptionAtt.InnerText = descriptor.TestMethodAttribute.TestDescription;
            testExecHistoryEl.Attributes.Append(testDescriptionAtt);
            //Creates current execution node
            var testExecEl = dom.CreateElement("testExecution");  testExecHistoryEl.AppendChild(testExecEl);
            //Write details
            DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
            //StartDateTime
            WriteTestProperty(dom, testExecEl, "start", descriptor.StartTime.ToUniversalTime().ToString(dtfi.RFC1123Pattern));
            //StartDateTime ticks
            WriteTestProperty(dom, testExecEl, "startTicks", descriptor.StartTime.Ticks.ToString());
            //EndDateTime
            WriteTestProperty(dom, testExecEl, "end", descriptor.EndTime.ToUniversalTime().ToString(dtfi.RFC1123Pattern));
            //EndDateTime ticks
            WriteTestProperty(dom, testExecEl, "endTicks", descriptor.EndTime.Ticks.ToString());
            //Elapsed time
            WriteTestProperty(dom, testExecEl, "elapsed", descriptor.ExecutionTime.ToString());
            //Elapsed time ticks
            WriteTestProperty(dom, testExecEl, "elapsedTicks", descriptor.ExecutionTime.Ticks.ToString());
            //Writes the whole content
            if (File.Exists(xmlFileName))
            {
                switch (descriptor.TestMethodAttribute.OutputTargetWriteMode)
                {
                    case MITEBEX_TestPerformanceTargetWriteMode.Append:
                        var appendDom = new XmlDocument();
                        // A null resolver stops LoadXml from fetching any external DTD or entity
                        // named in the existing file. The file is read as a file, not as a URI.
                        appendDom.XmlResolver = null;
                        appendDom.LoadXml(File.ReadAllText(xmlFileName));
                        // ImportNode is needed because the new node belongs to the other document.
                        // The existing root attributes are kept, not refreshed from the current
                        // descriptor.
                        appendDom.DocumentElement.AppendChild(appendDom.ImportNode(testExecEl, true));
                        // If the write after this delete fails, the whole history is lost.
                        File.Delete(xmlFileName);
                        File.WriteAllText(xmlFileName, appendDom.OuterXml);
                        break;
                    case MITEBEX_TestPerformanceTargetWriteMode.Overwrite:
                        File.Delete(xmlFileName);
                        File.WriteAllText(xmlFileName, dom.OuterXml);
                        break;
                }
            }
            else
            {
                File.WriteAllText(xmlFileName, dom.OuterXml);
            }
            return xmlFileName;
        }
        #endregion

        #region Internal interface

        /// <summary>
        /// Gets the xml file name for a given MITEBEX_TestPerformance
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        internal virtual string GetXmlFileName(MITEBEX_TestPerformanceDescriptor descriptor)
        {
            // This is the same path the HTML writer transforms from, so both always agree on which
            // XML file backs the HTML.
            return MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, FileExtension);
        }
        #endregion
        #region Private methods

        private static void WriteTestProperty(XmlDocument dom, XmlElement testExecEl, string nodeName, string value)
        {
            XmlElement propertyEl = dom.CreateElement(nodeName);
            propertyEl.InnerText = value;
            testExecEl.AppendChild(propertyEl);
        }
        #endregion
    }
}
