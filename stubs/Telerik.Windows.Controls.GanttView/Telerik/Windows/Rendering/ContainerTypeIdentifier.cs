// Stand-in for Telerik UI for WPF's ContainerTypeIdentifier: names the visual type that shows an item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Rendering
{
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
