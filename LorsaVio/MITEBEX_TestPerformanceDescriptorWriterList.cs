using System.Collections.Generic;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a list of MITEBEX_TestPerformanceDescriptorWriter objects
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptorWriterList : Dictionary<MITEBEX_TestPerformanceTargetFormat, MITEBEX_TestPerformanceDescriptorWriter>
    {
    }
}
