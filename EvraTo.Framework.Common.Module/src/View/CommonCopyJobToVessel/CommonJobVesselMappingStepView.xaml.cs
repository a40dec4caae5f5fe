/*
 * Code-behind for a WPF user control; all of its visible content is declared in its XAML, and the
 * class only loads that markup at construction.
 */
namespace EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel
{
    using Telerik.Windows.Controls.GridView;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using MYDA = EvraTo.DataServices.Shared;

    /// <summary>
    /// Interaction logic for CommonJobVesselMappingStepView.xaml
    /// </summary>
    public partial class CommonJobVesselMappingStepView : UserControl
    {
        #region "Constructors"
        public CommonJobVesselMappingStepView()
        {
            // Must run before the control is used, since any named XAML elements stay null until
            // this call.
            this.InitializeComponent();
        }
        #endregion

    }
}
