namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumerator that represents the banner ad position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner placement on screen; CreateBannerView takes one of these values.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// An enumerator that represents the gender of the user when making an ad request.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
