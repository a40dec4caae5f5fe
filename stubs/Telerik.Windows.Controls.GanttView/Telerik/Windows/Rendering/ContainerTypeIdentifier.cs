// Stand-in for Telerik UI for WPF's ContainerTypeIdentifier: names the visual type that shows an item.
using System;

namespace Telerik.Windows.Rendering
{
    /// <summary>
    /// Identifiers compare equal by their wrapped Type, so separate FromType&lt;T&gt;() calls for
    /// one T match as keys.
    /// </summary>
    public class ContainerTypeIdentifier : IEquatable<ContainerTypeIdentifier>
    {
        private ContainerTypeIdentifier(Type containerType)
        {
            ContainerType = containerType;
        }

        public Type ContainerType { get; }

        public static ContainerTypeIdentifier FromType<T>()
        {
            return new ContainerTypeIdentifier(typeof(T));
        }

        public bool Equals(ContainerTypeIdentifier other)
        {
            return other != null && other.ContainerType == ContainerType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ContainerTypeIdentifier);
        }

        public override int GetHashCode()
        {
            return ContainerType.GetHashCode();
        }
    }
}
