/*
 * Holds XAML text fragments that are concatenated into a form's markup. The template header opens
 * a root Grid and declares the default, x, telerik and controls namespaces that every prefixed
 * fragment relies on, so it must come first and be closed by a matching footer. Each header needs
 * its footer, in nested order. Fragments with {n} holes use composite formatting, so after
 * String.Format the text '{{StaticResource MarginLTR}}' becomes '{StaticResource MarginLTR}'.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public static partial class FormXamlMarkupConstants
    {
        public const string _templateHeader = "<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>";
        
        #region Grid
        /// <summary>
        /// Declares no namespaces, so it only parses when nested inside the template header's Grid.
        /// </summary>
        public const string _gridheader ="<Grid>";
        public const string _gridFooter = "</Grid>";
        #endregion

        #region StackPanel
        public const string _stackPanelHeader ="<StackPanel>";
        /// <summary>
        /// Property element that sets Orientation, so it must sit between the StackPanel header and
        /// footer.
        /// </summary>
        public const string _stackPanelOrientationHorizontal = "<StackPanel.Orientation>Horizontal</StackPanel.Orientation>";
        public const string _stackPanelFooter = "</StackPanel>";
        #endregion

        #region ColumnDefinition
        public const string _columnDefinitionHeader = "<Grid.ColumnDefinitions>";
        /// <summary>
        /// Star width splits space equally, e.g. two columns get half each.
        /// </summary>
        public const string _columnDefinition = "<ColumnDefinition Width='*'/>";
        public const string _columnDefinitionFooter = "</Grid.ColumnDefinitions>";
        #endregion

        #region RowDefinition
        public const string _rowDefinitionHeader = "<Grid.RowDefinitions>";
        /// <summary>
        /// Rows size to their content but never shrink below 26.
        /// </summary>
        public const string _rowDefinition = "<RowDefinition MinHeight='26' Height='auto'/>";
        public const string _rowDefinitionFooter = "</Grid.RowDefinitions>";
        #endregion

        #region GroupBox
        public const string _groupHeader = "<GroupBox Header='{0}' Margin='{{StaticResource MarginLTR}}'>";
        /// <summary>
        /// Grid.Column='1' puts this box in the second column, with a right-top margin, beside a
        /// box built from the plain group header.
        /// </summary>
        public const string _groupSplitHeader = "<GroupBox Header='{0}' Grid.Column='1' Margin='{{StaticResource MarginRT}}'>";
        public const string _groupFooter = "</GroupBox>";
        #endregion

        #region LabelControl
        /// <summary>
        /// Holes are name, label, column, row, span and required flag, e.g.
        /// ("txtName","Name",0,1,2,true) yields Grid.Column='0' Grid.Row='1' Grid.ColumnSpan='2'
        /// IsRequired='True'.
        /// </summary>
        public const string _labelControlHeader = "<controls:LabelControl x:Name='{0}' Label='{1}' SharedSizeScope='config' Margin='{{StaticResource MarginSmallLTRB}}' Grid.Column='{2}' Grid.Row='{3}' Grid.ColumnSpan='{4}' IsRequired='{5}'>";
        public const string _labelControlPositionTop = "<controls:LabelControl.LabelPostion>Top</controls:LabelControl.LabelPostion>";
        public const string _labelControlFooter = "</controls:LabelControl>";
        #endregion

        #region Controls
        public const string _checkbox = "<CheckBox Name='{0}'/>";
        public const string _datePicker = "<telerik:RadDateTimePicker x:Name='{0}' InputMode='DatePicker'/>";
        public const string _textbox = "<TextBox x:Name='{0}'/>";
        public const string _radioButtonHeader = "<RadioButton Name='{0}'>";
        /// <summary>
        /// Radio buttons given the same {0} group name are mutually exclusive.
        /// </summary>
        public const string _radioButtonGroupName = "<RadioButton.GroupName>{0}</RadioButton.GroupName>";
        public const string _radioButtonFooter = "</RadioButton>";
        #endregion

        #region DropdownBox
        public const string _dropdownBoxHeader = "<telerik:RadComboBox x:Name='{0}'>";
        /// <summary>
        /// Formatted once per option and placed between the combo box header and footer.
        /// </summary>
        public const string _dropdownBoxItem = "<telerik:RadComboBoxItem Content='{0}'/>";
        public const string _dropdownBoxFooter = "</telerik:RadComboBox>";
        #endregion

        #region GridView
        /// <summary>
        /// {4} sets CanUserInsertRows; deleting is always allowed and inserted rows appear at the
        /// bottom.
        /// </summary>
        public const string _gridViewHeader = "<controls:VGridView x:Name='{0}' Grid.Column='{1}' Grid.Row='{2}' Grid.ColumnSpan='{3}' Margin='{{StaticResource MarginSmallLTRB}}' IsReadOnly='False' AutoGenerateColumns='False'  CanUserInsertRows='{4}' CanUserDeleteRows='True' NewRowPosition='Bottom'>";
        public const string _gridViewColumnsHeader = "<controls:VGridView.Columns>";
        public const string _gridViewColumn1 = "<telerik:GridViewDataColumn x:Name='{0}' Header='{1}' DisplayIndex='{2}' DataMemberBinding='{{Binding {3}}}' IsReadOnly='{4}' IsResizable='False' MinWidth='150' Width='*'/>";
        /// <summary>
        /// Unlike the column above, this one adds a TextBox cell template that binds Text to {0}
        /// and takes IsReadOnly from its column through the ancestor GridViewCell.
        /// </summary>
        public const string _gridViewColumn = "<telerik:GridViewDataColumn x:Name='{0}' Header='{1}' DisplayIndex='{2}' DataMemberBinding='{{Binding {3}}}' IsReadOnly='{4}' IsResizable='False' MinWidth='150' Width='*'><telerik:GridViewDataColumn.CellTemplate><DataTemplate><TextBox x:Name='TextBox{0}' IsReadOnly='{{Binding Column.IsReadOnly, RelativeSource={{RelativeSource AncestorType={{x:Type telerik:GridViewCell}},Mode=FindAncestor}}}}' Text='{{Binding {0}}}' Margin='-2,-2,-6,-2' /></DataTemplate></telerik:GridViewDataColumn.CellTemplate></telerik:GridViewDataColumn>";

        public const string _gridViewColumnsFooter = "</controls:VGridView.Columns>";        
        public const string _gridViewFooter = "</controls:VGridView>";
        #endregion
    }
}
