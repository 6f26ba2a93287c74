namespace GameAnalyticsSDK
{
    /// <summary>
    /// Platform User is sigin up from
    /// </summary>
    public enum GAPlatformSignUp
    {
        /// <summary>
        /// User registered from iOS
        /// </summary>
        iOS = 0,
        /// <summary>
        /// User registered from Android mobile device
        /// </summary>
        Android
    }

    /// <summary>
    /// Platform currently active
    /// </summary>
    public enum GAPlatform
    {
        /// <summary>
        /// An unset GAPlatform reads as None. iOS is 1 here but 0 in GAPlatformSignUp, so the two
        /// enums are not interchangeable.
        /// </summary>
        None = 0,
        /// <summary>
        /// Platform was evaluated as iOS
        /// </summary>
        iOS,
        /// <summary>
        /// Platform was evaluated as Android
        /// </summary>
        Android
    };
}
