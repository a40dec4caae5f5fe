/*
 * Code-behind for the vessel detail image editor dialog control; its constructor just builds the
 * element tree declared in the matching XAML.
 */
namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    using System.Windows.Controls;

    #region Interaction logic for VesselDetailImageEditorDialogView.xaml

    /// <summary> VesselDetailImageEditorDialogView</summary>
    public partial class VesselDetailImageEditorDialogView : UserControl
    {
        public VesselDetailImageEditorDialogView()
        {
            this.InitializeComponent();
        }
    }

    #endregion Interaction logic for VesselDetailImageEditorDialogView.xaml
}
