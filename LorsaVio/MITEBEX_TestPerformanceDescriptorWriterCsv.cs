using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a class that can write MITEBEX_TestPerformanceDescriptor description as a Csv (comma separeted values) file
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptorWriterCsv : MITEBEX_TestPerformanceDescriptorWriter
    {
        /// <summary>
        /// The separator is a semicolon even though the format is called comma separated. The
        /// header below uses the same separator, so both must change together.
        /// </summary>
        private static readonly string _separator = ";";
        private static readonly string _header = @"start;startTicks;end;endTicks;elapsed;elapsedTicks";

        #region Public properties

        /// <summary>
        /// Gets a string representing the file extension of the created file
        /// </summary>
        public override string FileExtension
        {
            get
            {
                return "csv";
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Writes the content of a MITEBEX_TestPerformanceDescriptor object describing its file in Csv format
        /// </summary>
        /// <param name="descriptor">The MITEBEX_TestPerformanceDescriptor to be described</param>
        /// <returns>A string representing the csv file path</returns>
        public override string Write(MITEBEX_TestPerformanceDescriptor descriptor)
        {
            // Resolving the name may create the output folder. It throws ArgumentException if the
            // method lost its recorder attribute.
            var csvFileName = MITEBEX_TestPerformanceUtils.GetTargetFileName(descriptor, FileExtension);
            //Write details
            var dtfi = new DateTimeFormatInfo();
            var csv = new StringBuilder();
            // The row starts with a newline, not ends with one. Appended rows then join cleanly
            // onto a file whose last line has no trailing newline, as files from this writer
            // always are.
            csv.Append(Environment.NewLine);
            //StartDateTime
            csv.Append(descriptor.StartTime.ToUniversalTime().ToString(dtfi.RFC1123Pattern));
            csv.Append(_separator);
            //StartDateTime ticks
            csv.Append(descriptor.StartTime.Ticks.ToString());
            csv.Append(_separator);
            //Test end date time
            csv.Append(descriptor.EndTime.ToUniversalTime().ToString(dtfi.RFC1123Pattern));
            csv.Append(_separator);
            //EndDateTime ticks
            csv.Append(descriptor.EndTime.Ticks.ToString());
            csv.Append(_separator);
            //Elapsed time
            csv.Append(descriptor.ExecutionTime.ToString());
            csv.Append(_separator);
            //Elapsed time ticks
            csv.Append(descriptor.ExecutionTime.Ticks.ToString());
            //Writes the whole content
            if (File.Exists(csvFileName))
            {
                // Any write mode other than Append or Overwrite falls through and leaves an
                // existing file untouched.
                switch (descriptor.TestMethodAttribute.OutputTargetWriteMode)
                {
                    case MITEBEX_TestPerformanceTargetWriteMode.Append:
                        // Append adds only the row. The header is assumed to be in the file
                        // already from an earlier write.
                        File.AppendAllText(csvFileName, csv.ToString());
                        break;
                    case MITEBEX_TestPerformanceTargetWriteMode.Overwrite:
                        File.Delete(csvFileName);
                        // In a fresh file the header goes in front of the leading newline, giving
                        // the header line followed by one data row.
                        csv.Insert(0, _header);
                        File.WriteAllText(csvFileName, csv.ToString());
                        break;
                }
            }
            else
            {
                csv.Insert(0, _header);
                File.WriteAllText(csvFileName, csv.ToString());
            }
            return csvFileName;
        }
        #endregion
    }
}
