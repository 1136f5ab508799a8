/*
 * Wraps the request message info given at construction and exposes it through a get-only property.
 */
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.BatchInput.Common
{
    public class ApplicationInfo
    {
        public ApplicationInfo(RequestMessageInfo requestMessageInfo)
        {
            RequestMessageInfo = requestMessageInfo;
        }

        public RequestMessageInfo RequestMessageInfo { get; }
    }
}
