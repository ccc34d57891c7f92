namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An extension to <see cref="GoogleMobileAds.Api.AdRequest.Gender"/> to identify the
    /// user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown. This is the default value.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Indicates that the user is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Indicates that the user is female.
        /// </summary>
        Female = 2
    }
}
