// Stand-in for Fenlalio.CommonLibrary.SOA, the maker's library, which can't be had here.
namespace Fenlalio.CommonLibrary.SOA
{
    public class RequestMessageInfo
    {
    }

    public static class RequestMessageInfoFactory
    {
        public static RequestMessageInfo GetDefaultRequestMessageInfo()
        {
            return new RequestMessageInfo();
        }
    }
}
