/*
 * Two ad placements, Top and Bottom, fixed at values 0 and 1.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1
    }
}
