/*
 * Code-behind for a WPF user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for UniqueIdentifierTabView.xaml
    /// </summary>
    public partial class UniqueIdentifierTabView : UserControl
    {
        public UniqueIdentifierTabView()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
