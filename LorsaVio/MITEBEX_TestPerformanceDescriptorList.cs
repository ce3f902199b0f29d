using System.Collections.Generic;
using System.Reflection;

namespace FenreTix.Classes.Nunit.TestPerformance
{
    /// <summary>
    /// Represents a list of MITEBEX_TestPerformanceDescriptor objects
    /// </summary>
    public class MITEBEX_TestPerformanceDescriptorList : List<MITEBEX_TestPerformanceDescriptor>
    {
        /// <summary>
        /// Determines if the given method has an equivalence in TestPerformanceDescriptors
        /// </summary>
        /// <param name="mi">A MethodInfo to check for in TestPerformanceDescriptors</param>
        /// <returns>true if a TestPerformanceDescriptor related to the given MethodInfo exists, false otherwise</returns>
        public bool Contains(MethodInfo mi)
        {
            // Matching goes through GetItem, so it is by declaring type full name plus method
            // name, not by reference. Overloads with the same name count as the same method.
            return (GetItem(mi) != null);
        }

        /// <summary>
        /// Removes the TestPerformanceDescriptor matching the given MethodInfo
        /// </summary>
        /// <param name="method">The MethodInfo</param>
        /// <returns>true if the item has been succesfully removed, false otherwise</returns>
        public bool Remove(MethodInfo method)
        {
            // Throws ArgumentNullException for a null method before the list is scanned, even when
            // the list is empty.
            string methodFullName = MITEBEX_TestPerformanceUtils.GetMethodFullName(method);
            foreach (var item in this)
            {
                // Only the first match is removed. Returning right after Remove(item) also keeps
                // the loop from going on over a list that has just changed.
                if (methodFullName == item.TestMethodFullName)
                    return Remove(item);
            }
            return false;
        }

        /// <summary>
        /// Gets the TestPerformanceDescriptor matching the given MethodInfo
        /// </summary>
        /// <param name="method">The MethodInfo</param>
        /// <returns>The TestPerformanceDescriptor if any, null otherwise</returns>
        public MITEBEX_TestPerformanceDescriptor GetItem(MethodInfo method)
        {
            // Linear scan; the running list usually holds only the tests currently between start
            // and finish.
            string methodFullName = MITEBEX_TestPerformanceUtils.GetMethodFullName(method);
            foreach (var item in this)
            {
                if (methodFullName == item.TestMethodFullName)
                    return item;
            }
            return null;
        }
    }
}
