/*
 * An XAML-backed WPF user control whose code-behind does nothing beyond loading its markup.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SEEMPVesselParameterView.xaml
    /// </summary>
    public partial class SEEMPVesselParameterView : UserControl
    {
        public SEEMPVesselParameterView()
        {
            // Runs in the constructor so that named XAML elements exist afterward.
            this.InitializeComponent();
        }
}
}
