/*
 * Code-behind for a WPF user control whose visual tree comes from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for ActionsDetailView.xaml
    /// </summary>
    public partial class ActionsDetailView : UserControl
    {
        public ActionsDetailView()
        {
            // Loading the XAML here builds the control's element tree at construction time.
            this.InitializeComponent();
        }
    }
}
