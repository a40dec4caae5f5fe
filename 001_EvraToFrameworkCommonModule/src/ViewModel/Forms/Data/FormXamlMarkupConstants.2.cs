namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public static class FormXamlMarkupConstants
    {
        /// <summary>
        /// Outer element for every generated form; it declares the presentation, x, telerik and
        /// controls prefixes that the other fragments use, so it must wrap them all.
        /// </summary>
        public const string _templateHeader = "<Grid xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:telerik='http://schemas.telerik.com/2008/xaml/presentation' xmlns:controls='clr-namespace:EvraTo.Framework.Resource.Controls;assembly=EvraTo.Framework.Resource'>";
             
        public const string _gridheader = "<Grid>";
        public const string _gridFooter = "</Grid>";

        public const string _stackPanelHeader = "<StackPanel>";
        public const string _stackPanelOrientationHorizontal = "<StackPanel.Orientation>Horizontal</StackPanel.Orientation>";
        public const string _stackPanelFooter = "</StackPanel>";

        public const string _columnDefinitionHeader = "<Grid.ColumnDefinitions>";
        public const string _columnDefinition = "<ColumnDefinition Width='*'/>";
        public const string _columnDefinitionFooter = "</Grid.ColumnDefinitions>";
        
        public const string _rowDefinitionHeader = "<Grid.RowDefinitions>";
        /// <summary>
        /// Each row is at least 26 high and otherwise sizes to its content.
        /// </summary>
        public const string _rowDefinition = "<RowDefinition MinHeight='26' Height='auto'/>";
        public const string _rowDefinitionFooter = "</Grid.RowDefinitions>";
        
        /// <summary>
        /// These are format strings: doubled braces such as {{StaticResource}} come out as single
        /// braces after string.Format, while {0} takes the group header.
        /// </summary>
        public const string _groupHeader = "<GroupBox Header='{0}' Margin='{{StaticResource MarginLTR}}'>";
        public const string _groupSplitHeader = "<GroupBox Header='{0}' Grid.Column='1' Margin='{{StaticResource MarginRT}}'>";        
        public const string _groupFooter = "</GroupBox>";

        /// <summary>
        /// Arguments in order: name, label, column, row, column span and required flag. For
        /// example, name "Field1", column 0, row 2 and span 2 places the label in the third row
        /// across two columns.
        /// </summary>
        public const string _labelControlHeader = "<controls:LabelControl x:Name='{0}' Label='{1}' SharedSizeScope='config' Margin='{{StaticResource MarginSmallLTRB}}' Grid.Column='{2}' Grid.Row='{3}' Grid.ColumnSpan='{4}' IsRequired='{5}'>";
        public const string _labelControlPositionTop = "<controls:LabelControl.LabelPostion>Top</controls:LabelControl.LabelPostion>";
        public const string _labelControlFooter = "</controls:LabelControl>";
                
        public const string _checkbox = "<CheckBox Name='{0}'/>";
        public const string _datePicker = "<telerik:RadDateTimePicker x:Name='{0}' InputMode='DatePicker'/>";
        public const string _textbox = "<TextBox x:Name='{0}'/>";

        public const string _radioButtonHeader = "<RadioButton Name='{0}'>";
        public const string _radioButtonGroupName = "<RadioButton.GroupName>{0}</RadioButton.GroupName>";
        public const string _radioButtonFooter = "</RadioButton>";

        public const string _dropdownBoxHeader = "<telerik:RadComboBox x:Name='{0}'>";
        public const string _dropdownBoxItem = "<telerik:RadComboBoxItem Content='{0}'/>";
        public const string _dropdownBoxFooter = "</telerik:RadComboBox>";

        /// <summary>
        /// Argument {4} sets CanUserInsertRows; deleting rows is always allowed and new rows appear
        /// at the bottom.
        /// </summary>
        public const string _gridViewHeader = "<controls:VGridView x:Name='{0}' Grid.Column='{1}' Grid.Row='{2}' Grid.ColumnSpan='{3}' Margin='{{StaticResource MarginSmallLTRB}}' IsReadOnly='False' AutoGenerateColumns='False'  CanUserInsertRows='{4}' CanUserDeleteRows='True' NewRowPosition='Bottom'>";
        public const string _gridViewColumnsHeader = "<controls:VGridView.Columns>";
        public const string _gridViewColumn1 = "<telerik:GridViewDataColumn x:Name='{0}' Header='{1}' DisplayIndex='{2}' DataMemberBinding='{{Binding {3}}}' IsReadOnly='{4}' IsResizable='False' MinWidth='150' Width='*'/>";
        /// <summary>
        /// Same as _gridViewColumn1 plus a TextBox cell template. Argument {0} serves as the column
        /// name, the TextBox name suffix and the Text binding path, so it must be a valid name and
        /// also a property path. The TextBox reads IsReadOnly from its column.
        /// </summary>
        public const string _gridViewColumn = "<telerik:GridViewDataColumn x:Name='{0}' Header='{1}' DisplayIndex='{2}' DataMemberBinding='{{Binding {3}}}' IsReadOnly='{4}' IsResizable='False' MinWidth='150' Width='*'><telerik:GridViewDataColumn.CellTemplate><DataTemplate><TextBox x:Name='TextBox{0}' IsReadOnly='{{Binding Column.IsReadOnly, RelativeSource={{RelativeSource AncestorType={{x:Type telerik:GridViewCell}},Mode=FindAncestor}}}}' Text='{{Binding {0}}}' Margin='-2,-2,-6,-2' /></DataTemplate></telerik:GridViewDataColumn.CellTemplate></telerik:GridViewDataColumn>";
        public const string _gridViewColumnsFooter = "</controls:VGridView.Columns>";
        public const string _gridViewFooter = "</controls:VGridView>";
    }
}
