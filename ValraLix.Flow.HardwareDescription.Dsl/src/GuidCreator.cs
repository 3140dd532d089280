using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Creates a guid for given key elements
    /// </summary>
    internal class GuidCreator
    {
        readonly Dictionary<string, Guid> guids;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuidCreator"/> class.
        /// </summary>
        public GuidCreator()
        {
            guids = new Dictionary<string, Guid>();
        }

        /// <summary>
        /// Returns the existing <see cref="Guid"/> for the key elements or if not yet specified creates a new one
        /// </summary>
        /// <param name="element">The type of the element.</param>
        /// <param name="args">The keys of the element.</param>
        /// <returns></returns>
        public Guid GetGuid(object element, params string[] args)
        {
            // The key joins the runtime type name of the element with its name parts, so the same
            // names under another element type get a different guid.
            string key = Key(element, args);
            if (guids.ContainsKey(key))
                return guids[key];
            else
            {
                Guid guid = Guid.NewGuid();
                // Caches the new guid so later calls with the same type and names return it, which
                // keeps identifiers stable across one session.
                guids.Add(key, guid);
                return guid;
            }
        }

        private string Key(object element, params string[] args)
        {
            // Example: a Variable named "Speed" gives "Variable\/Speed"; a field "F" on port "P"
            // gives the type name, then "\/P.#/F".
            return element.GetType().Name + @"\/" + String.Join(".#/", args);
        }

        /// <summary>
        /// Initializes the the guid storage with the guids in the <paramref name="model"/>.
        /// </summary>
        /// <param name="model">The model.</param>
        public void InitGuidsFromModel(HardwareDescriptionModel model)
        {
            // Seeds the map from an existing model so rebuilt elements reuse their saved guids
            // instead of getting new ones.
            foreach (var platform in model.Platforms)
            {
                AddGuid(platform.Guid, platform, platform.Name);

                foreach (var variable in platform.Variables)
                    AddGuid(variable.Guid, variable, variable.Name);

                foreach (var port in platform.Inputs)
                {
                    AddGuid(port.Guid, port, port.Name);
                    AddParameterGuids(port);
                    AddFieldGuids(port);
                }

                foreach (var port in platform.Outputs)
                {
                    AddGuid(port.Guid, port, port.Name);
                    AddParameterGuids(port);
                    AddFieldGuids(port);
                }

                foreach (var port in platform.Events)
                {
                    AddGuid(port.Guid, port, port.Name);
                    AddParameterGuids(port);
                    AddFieldGuids(port);
                }
            }
        }

        /// <summary>
        /// Fields are keyed by port name plus field name, so equal field names on different ports
        /// stay distinct.
        /// </summary>
        private void AddFieldGuids(Input port)
        {
            foreach (var field in port.Fields)
                AddGuid(field.Guid, field, port.Name, field.Name);
        }

        private void AddFieldGuids(Output port)
        {
            foreach (var field in port.Fields)
                AddGuid(field.Guid, field, port.Name, field.Name);
        }

        private void AddFieldGuids(Event port)
        {
            foreach (var field in port.Fields)
                AddGuid(field.Guid, field, port.Name, field.Name);
        }

        private void AddParameterGuids(Port port)
        {
            foreach (var param in port.Parameters)
                AddGuid(param.Guid, param, port.Name, param.Name);
        }

        private void AddGuid(Guid guid, object element, params string[] args)
        {
            // Two elements of one type with the same names in the model share a key; the first
            // guid seen is kept.
            string key = Key(element, args);
            if (!guids.ContainsKey(key))
                guids.Add(key, guid);
        }
    }
}
