/*
 * Defines an attached property that lets a binding replace a RadGridView's grouping with one
 * GroupDescriptor. When the attached value changes, the callback clears the grid's existing group
 * descriptors and then adds the new one, so at most one grouping remains.
 */
using Telerik.Windows.Data;
using System.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Helper
{
    public static class Helper
    {
        public static readonly DependencyProperty ResetGroupDescriptorProperty =
            DependencyProperty.RegisterAttached("ResetGroupDescriptor", typeof(GroupDescriptor), typeof(Helper), new PropertyMetadata(null, OnResetGroupDescriptorChanged));

        public static GroupDescriptor GetResetGroupDescriptor(DependencyObject obj)
        {
            return (GroupDescriptor)obj.GetValue(ResetGroupDescriptorProperty);
        }

        public static void SetResetGroupDescriptor(DependencyObject obj, GroupDescriptor value)
        {
            obj.SetValue(ResetGroupDescriptorProperty, value);
        }

        /// <summary>
        /// WPF calls this only when the stored value changes, so assigning the same descriptor
        /// instance again does not regroup the grid.
        /// </summary>
        private static void OnResetGroupDescriptorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            var radGridView = sender as RadGridView;

            var gdUpdated = arg.NewValue as GroupDescriptor;

            if (radGridView != null && radGridView.GroupDescriptors != null)
            {
                radGridView.GroupDescriptors.Clear();
            }

            // A null new value leaves the grid with no grouping at all; targets that are not a
            // RadGridView are ignored.
            if (radGridView != null && radGridView.GroupDescriptors != null && gdUpdated != null)
            {
                radGridView.GroupDescriptors.Add(gdUpdated);
            }
        }
    }
}
