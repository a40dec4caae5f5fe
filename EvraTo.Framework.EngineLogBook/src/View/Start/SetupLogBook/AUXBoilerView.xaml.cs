/*
 * Code-behind for the AUX boiler user control. Its constructor only loads the XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook
{
    /// <summary>
    /// Interaction logic for AUXBoilerView.xaml
    /// </summary>
    public partial class AUXBoilerView : UserControl
    {
        public AUXBoilerView()
        {
            InitializeComponent();
        }
    }
}
