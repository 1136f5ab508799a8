/*
 * Carries the request message info given at construction, exposed through its single get-only
 * property.
 */
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.BatchInput.Common
{
    public class ProcessInfo
    {
        public ProcessInfo(RequestMessageInfo requestMessageInfo)
        {
            RequestMessageInfo = requestMessageInfo;
        }

        public RequestMessageInfo RequestMessageInfo { get; }
    }
}
