namespace CacheAspect.Attributes
{
    using System;

    /// <summary>
    /// Uses the value of the property for caching key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class UseProperty : Attribute
    {
        /// <summary>
        /// Only this constructor sets the value, so it holds the name passed to the attribute.
        /// </summary>
        private string _propertyName = "";

        public UseProperty(string propertyName)
        {
            this._propertyName = propertyName;
        }

        /// <summary>
        /// The name of the property whose value makes the caching key.
        /// </summary>
        public string PropertyName
        {
            get { return this._propertyName; }
        }
    }
}
