/*
 * Code-behind of a WPF user control whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    /// <summary>
    /// Interaction logic for PropulsionView.xaml
    /// </summary>
    public partial class PropulsionView : UserControl
    {
        public PropulsionView()
        {
            // Needed so the XAML-defined elements exist once the constructor returns.
            InitializeComponent();
        }
    }
}
