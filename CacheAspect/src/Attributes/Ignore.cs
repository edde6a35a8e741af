namespace CacheAspect.Attributes
{
    using System;

    /// <summary>
    /// ignores this parameter when using the default caching key generation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class Ignore : Attribute
    {
    }
}
