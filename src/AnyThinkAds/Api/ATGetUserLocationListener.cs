/*
 * Callback interface that hands a user location, given as an int, to whatever class implements it.
 */
namespace AnyThinkAds.Api
{
    public interface ATGetUserLocationListener
    {
        void didGetUserLocation(int location);
    }
}
