namespace CacheAspect.Attributes
{
    /// <summary>
    /// Cache Settings.
    /// </summary>
    public enum CacheSettings
    {
        /// <summary>
        /// Normal Behavior
        /// </summary>
        Default = 0,

        /// <summary>
        /// Ignores all parameters and returns cached object - if exists.
        /// </summary>
        IgnoreParameters = 1,

        /// <summary>
        /// Uses the Id property of the object for the Caching key.
        /// </summary>
        UseId = 2,

        /// <summary>
        /// Uses a property of the object for the Caching key.
        /// </summary>
        UseProperty = 3
    }
}
