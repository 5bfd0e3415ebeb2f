/*
 * Chooses the host and ids in AdManager; any value but Test uses production.
 */
namespace Torvalio.XBOX.Advertising.Enumerations
{
    public enum AdvertisementNetwork
    {
        Production,
        Test
    }
}
