using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvraTo.Framework.Common.Shared.Common;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// What the property attributes of a view-model type ask of its base class, read once per type: which
    /// properties follow a change of another (<see cref="DependsOnAttribute"/>, <see cref="PropertyDependencyAttribute"/>)
    /// and which raise their change on the dispatcher (<see cref="WpfDispatcherAttribute"/>).
    /// </summary>
    internal sealed class ViewModelPropertyMetadata
    {
        private static readonly ConcurrentDictionary<Type, ViewModelPropertyMetadata> Cache = new ConcurrentDictionary<Type, ViewModelPropertyMetadata>();
        private static readonly string[] NoDependents = new string[0];

        private readonly Dictionary<string, List<string>> _dependents = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        private readonly HashSet<string> _dispatcherProperties = new HashSet<string>(StringComparer.Ordinal);

        private ViewModelPropertyMetadata(Type type)
        {
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (var dependsOn in property.GetCustomAttributes<DependsOnAttribute>(true))
                {
                    AddDependent(dependsOn.Path, property.Name);
                    var point = dependsOn.Path?.IndexOf('.') ?? -1;
                    if (point > 0)
                    {
                        AddDependent(dependsOn.Path.Substring(0, point), property.Name);
                    }
                }

                foreach (var dependency in property.GetCustomAttributes<PropertyDependencyAttribute>(true))
                {
                    AddDependent(dependency.PropertyName, property.Name);
                }

                if (property.IsDefined(typeof(WpfDispatcherAttribute), true))
                {
                    _dispatcherProperties.Add(property.Name);
                }
            }
        }

        /// <summary>
        /// Gets whether the type has any dependent or dispatcher property.
        /// </summary>
        public bool IsEmpty
        {
            get { return _dependents.Count == 0 && _dispatcherProperties.Count == 0; }
        }

        /// <summary>
        /// Gets the metadata of a type.
        /// </summary>
        public static ViewModelPropertyMetadata For(Type type)
        {
            return Cache.GetOrAdd(type, t => new ViewModelPropertyMetadata(t));
        }

        /// <summary>
        /// Gets the properties that follow a change of the given property or path.
        /// </summary>
        public IReadOnlyList<string> GetDependents(string propertyName)
        {
            List<string> dependents;
            return propertyName != null && _dependents.TryGetValue(propertyName, out dependents) ? dependents : NoDependents;
        }

        /// <summary>
        /// Gets whether the change of the property is raised on the dispatcher.
        /// </summary>
        public bool IsDispatcherProperty(string propertyName)
        {
            return propertyName != null && _dispatcherProperties.Contains(propertyName);
        }

        private void AddDependent(string source, string dependent)
        {
            if (string.IsNullOrEmpty(source) || source == dependent)
            {
                return;
            }

            List<string> dependents;
            if (!_dependents.TryGetValue(source, out dependents))
            {
                dependents = new List<string>();
                _dependents.Add(source, dependents);
            }

            if (!dependents.Contains(dependent))
            {
                dependents.Add(dependent);
            }
        }
    }
}
