/*
 * Fills a new target by running, for each entry in the subclass's mapping table, the paired
 * delegate with the target and that key's input value.
 */
using System;
using System.Collections.Generic;

namespace Configurator.Communication.Models.DeviceStatusMappers
{
    public abstract class GenericStatusMapper<TMapTarget, TParamKey, TParamValue, TMapAction> : IGenericStatusMapper<TMapTarget, TParamKey, TParamValue>
        where TMapTarget : new()
        where TMapAction : MulticastDelegate
    {
        protected abstract IReadOnlyDictionary<TParamKey, TMapAction> StatusMappings { get; }

        public virtual TMapTarget Map(IDictionary<TParamKey, TParamValue> statuses)
        {
            var mapTarget = new TMapTarget();

            foreach (var mapping in StatusMappings)
            {
                // A key that is missing or holds null is skipped, so its properties keep their
                // defaults.
                if (statuses.TryGetValue(mapping.Key, out var value) && value != null)
                {
                    // DynamicInvoke binds the arguments at runtime, so a delegate with the wrong
                    // signature fails only when it is called.
                    mapping.Value.DynamicInvoke(mapTarget, value);
                }
            }

            return mapTarget;
        }
    }
}
