namespace CacheAspect.Attributes.Cache
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using AspectInjector.Broker;
    using CacheAspect.Reflection;

    /// <summary>
    /// Caches the method's result under a key made of the group name and, by the settings, its arguments.
    /// </summary>
    [Aspect(Scope.Global)]
    [Injection(typeof(Cacheable))]
    [AttributeUsage(AttributeTargets.Method)]
    public class Cacheable : Attribute
    {
        /// <summary>
        /// One store for the whole program.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> Store = new ConcurrentDictionary<string, object>();

        private static readonly ObjectPropertyReflectHelper ReflectHelper = new ObjectPropertyReflectHelper();

        private string _groupName = "";

        private CacheSettings _settings = CacheSettings.Default;

        /// <summary>
        /// AspectInjector creates the aspect with this constructor.
        /// </summary>
        public Cacheable()
        {
        }

        public Cacheable(string groupName)
        {
            this._groupName = groupName;
        }

        public Cacheable(string groupName, CacheSettings settings)
        {
            this._groupName = groupName;
            this._settings = settings;
        }

        /// <summary>
        /// Returns the stored result for the call's key, else runs the method and stores its result.
        /// </summary>
        [Advice(Kind.Around, Targets = Target.Method)]
        public object Around(
            [Argument(Source.Target)] Func<object[], object> target,
            [Argument(Source.Arguments)] object[] arguments,
            [Argument(Source.Metadata)] MethodBase method,
            [Argument(Source.Triggers)] Attribute[] triggers)
        {
            string key = triggers.OfType<Cacheable>().First().GetKey(arguments, method.GetParameters());
            return Store.GetOrAdd(key, _ => target(arguments));
        }

        private string GetKey(object[] arguments, ParameterInfo[] parameters)
        {
            var key = new StringBuilder(this._groupName);
            if (this._settings == CacheSettings.IgnoreParameters)
                return key.ToString();

            for (var i = 0; i < arguments.Length; i++)
            {
                UseProperty useProperty = parameters[i].GetCustomAttribute<UseProperty>();
                if (this._settings == CacheSettings.UseId)
                    key.Append('_').Append(ReflectHelper.GetValue(arguments[i], "Id"));
                else if (this._settings == CacheSettings.UseProperty && useProperty != null)
                    key.Append('_').Append(ReflectHelper.GetValue(arguments[i], useProperty.PropertyName));
                else if (parameters[i].GetCustomAttribute<Ignore>() == null)
                    key.Append('_').Append(arguments[i]);
            }

            return key.ToString();
        }
    }
}
