/*
 * A WPF user control whose code-behind only builds the visual tree declared in its markup, with no
 * logic of its own.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    using Unity;
    using EvraTo.Framework.Common.Module;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MobilisationOverviewOperationsView.xaml
    /// </summary>
    public partial class MobilisationOverviewOperationsView : UserControl
    {
        public MobilisationOverviewOperationsView()
        {
          
            // Loads the compiled XAML and connects its named elements; without this call the
            // control shows nothing.
            this.InitializeComponent();
           
        }

    }
}
