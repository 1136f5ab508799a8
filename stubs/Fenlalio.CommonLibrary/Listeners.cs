// Stand-in for Fenlalio.CommonLibrary.Listeners, the maker's library, which can't be had here.
namespace Fenlalio.CommonLibrary.Listeners
{
    public interface IListener
    {
    }
}
