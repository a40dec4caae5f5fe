/*
 * Code-behind for a user control that loads its XAML, then turns off copy and paste on its four
 * named Telerik combo boxes.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonAddNewPartGeneralTabView.xaml
    /// </summary>
    public partial class CommonAddNewPartGeneralTabView : UserControl
    {
        public CommonAddNewPartGeneralTabView()
        {
            // Must come first: the named combo box fields are only set once the XAML loads, so
            // before this they would be null.
            InitializeComponent();

            // Field name disable copy paste
            RadComboBoxBehavior.SetDisableCopyPaste(ComboBox, true);
            RadComboBoxBehavior.SetDisableCopyPaste(ComboBoxPartType, true);
            RadComboBoxBehavior.SetDisableCopyPaste(ComboBoxStockUnit, true);
            RadComboBoxBehavior.SetDisableCopyPaste(ComboBoxPartTypeWithoutLocation, true);
        }
    }
}
