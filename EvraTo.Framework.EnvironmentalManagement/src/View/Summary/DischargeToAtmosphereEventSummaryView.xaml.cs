/*
 * A WPF user control whose code-behind only loads its XAML layout and adds no logic of its own.
 */
namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DischargeToAtmosphereEventSummaryView.xaml
    /// </summary>
    public partial class DischargeToAtmosphereEventSummaryView : UserControl
    {
        #region Public Constructor

        public DischargeToAtmosphereEventSummaryView()
        {
            // Loads the markup so named elements exist before anything touches them.
            this.InitializeComponent();
        }

        #endregion
    }
}
