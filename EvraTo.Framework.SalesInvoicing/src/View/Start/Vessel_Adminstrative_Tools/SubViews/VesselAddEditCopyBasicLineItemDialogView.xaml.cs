/*
 * WPF user control code-behind whose constructor just loads its XAML; the Label and TextBox
 * aliases make those names mean the WPF controls in this file.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;

namespace EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools.SubViews
{
    /// <summary>
    /// Interaction logic for VesselAddEditCopyBasicLineItemDialogView.xaml
    /// </summary>
    public partial class VesselAddEditCopyBasicLineItemDialogView : UserControl
    {
        #region Constructor
        public VesselAddEditCopyBasicLineItemDialogView()
        {
            // Named child element fields stay null until this runs, so it must come before any
            // code that touches them.
            InitializeComponent();
        }
        #endregion
    }
}
