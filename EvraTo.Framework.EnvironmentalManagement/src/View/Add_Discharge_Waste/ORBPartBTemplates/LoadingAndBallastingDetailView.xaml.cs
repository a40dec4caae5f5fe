/*
 * Code-behind for a WPF user control whose content is defined in its paired XAML; the constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Interaction logic for LoadingAndBallastingDetailView.xaml
    /// </summary>
    public partial class LoadingAndBallastingDetailView : UserControl
    {
        public LoadingAndBallastingDetailView()
        {
            // Loads and connects the XAML-defined elements, so named elements are null until this
            // call has run.
            InitializeComponent();
        }
    }
}
