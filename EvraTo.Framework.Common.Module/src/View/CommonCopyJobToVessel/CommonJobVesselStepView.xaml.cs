/*
 * Code-behind for a WPF user control that takes its layout and bindings from its XAML and defines
 * no further members.
 */
namespace EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using MYDA = EvraTo.DataServices.Shared;

    /// <summary>
    /// Interaction logic for CommonJobVesselStepView.xaml
    /// </summary>
    public partial class CommonJobVesselStepView : UserControl
    {
        #region "Constructors"
        public CommonJobVesselStepView()
        {
            // Parses the markup for this control once per instance, from the constructor.
            this.InitializeComponent();
        }
        #endregion
    }
}
