/*
 * Code-behind for a WPF user control with only a constructor, so all its layout and behaviour come
 * from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// Interaction logic for UpdatePreviousReadingWizardView.xaml
    /// </summary>
    public partial class UpdatePreviousReadingWizardView : UserControl
    {
        public UpdatePreviousReadingWizardView()
        {
            // Must run before the control is used, because it creates the elements declared in the
            // markup.
            this.InitializeComponent();
        }
    }
}
