/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout and adds no behaviour
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using VCommon = EvraTo.Framework.Common.Resources;
using VHConstant = EvraTo.Framework.Common.Module.Constant;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class LinkHseAssessmentView : UserControl
    {
        public LinkHseAssessmentView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
