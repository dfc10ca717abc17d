namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Controls the position of an app install or content banner ad. Values other
    /// than TOP and BOTTOM should be used on a proper template which supports
    /// themes or style setters.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Represents the top of the screen. This is the default value for AdPosition.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Represents the top left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Represents the top right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Represents the bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Represents the bottom right corner of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Represents the center of the screen.
        /// </summary>
        Center
    }

    /// <summary>
    /// Enum used to configure target gender for the AdRequest.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unkwnown gender
        /// </summary>
        Unknown,

        /// <summary>
        /// Tells library that user is male.
        /// </summary>
        Male,

        /// <summary>
        /// Tells library that user is female.
        /// </summary>
        Female
    }

    /// <summary>
    /// Native ad type that describes how a NativeAd object is loaded.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The ad has a custom template that is not built into the Google Mobile
        /// Ads SDK.
        /// </summary>
        CustomTemplate,
    }
}
