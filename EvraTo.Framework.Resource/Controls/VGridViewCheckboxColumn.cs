using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A grid column showing its boolean member as a check box, ticked and unticked in place unless
    /// the column is read-only.
    /// </summary>
    public class VGridViewCheckboxColumn : GridViewDataColumn
    {
        public VGridViewCheckboxColumn()
        {
            TextAlignment = TextAlignment.Center;
            Initialized += OnInitialized;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            if (CellTemplate == null && DataMemberBinding != null)
            {
                CellTemplate = CreateCheckBoxTemplate(DataMemberBinding.Path?.Path, IsReadOnly);
            }
        }

        /// <summary>
        /// A cell template holding a check box bound both ways to the given member.
        /// </summary>
        internal static DataTemplate CreateCheckBoxTemplate(string memberPath, bool isReadOnly)
        {
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            checkBox.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            checkBox.SetValue(UIElement.IsEnabledProperty, !isReadOnly);
            checkBox.SetBinding(
                System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                new Binding(memberPath ?? string.Empty) { Mode = isReadOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var template = new DataTemplate { VisualTree = checkBox };
            template.Seal();
            return template;
        }
    }
}
