/*
 * Returns a newly generated GUID as a string, which CBaseInstruction.InstanceGUID appends.
 */
using System;

namespace MileVia.iLinkPro.BaseDCC
{
    public class CDCCAdapterUtilities
    {
        public CDCCAdapterUtilities()
        {
        }
        public static String CreateNewGUID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
