/*
 * Reads a named property's value from an object through TypeDescriptor. The resolved descriptor is
 * cached in a static table by runtime type and property name, so later calls for the same pair
 * skip the search.
 */
namespace CacheAspect.Reflection
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;

    public class ObjectPropertyReflectHelper
    {
        /// <summary>
        /// Keys are Types; each value is an inner Hashtable mapping property name to
        /// PropertyDescriptor.
        /// </summary>
        private static readonly Hashtable PropertyCache = new Hashtable();

        public object GetValue(object o, string propertyName)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(o);
            PropertyDescriptor prop = GetPropertyCached(propertyName, props, o.GetType());
            return prop.GetValue(o);
        }

        static PropertyDescriptor GetPropertyCached(string name, PropertyDescriptorCollection properties, Type t)
        {
            if (PropertyCache[t] == null)
                PropertyCache[t] = new Hashtable();

            // A null entry triggers a new lookup, so a name that never resolves is searched again
            // on every call.
            if (((Hashtable)PropertyCache[t])[name] == null)
                ((Hashtable)PropertyCache[t])[name] = GetProperty(name, properties, t);

            return (PropertyDescriptor)((Hashtable)PropertyCache[t])[name];
        }

        static PropertyDescriptor GetProperty(string name, PropertyDescriptorCollection properties, Type t)
        {
            var prop = properties.Find(name, true);

            if (prop != null)
                return prop;

            // Matches reflected property names ignoring case, then takes the descriptor by that
            // exact name; returns null if none matches.
            var props = t.GetProperties();
            for (var i = 0; i < props.Length; i++)
            {
                prop = string.Equals(props[i].Name, name, StringComparison.OrdinalIgnoreCase) ? properties[props[i].Name] : null;

                if (prop != null)
                    return prop;
            }

            return prop;
        }
    }
}
