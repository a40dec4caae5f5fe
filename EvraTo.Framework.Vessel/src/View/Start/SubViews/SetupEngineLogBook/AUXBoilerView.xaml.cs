/*
 * Code-behind for a WPF user control that only loads its XAML layout, with no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    public partial class AUXBoilerView : UserControl
    {
        public AUXBoilerView()
        {
            this.InitializeComponent();
        }
    }
}
