/*
 * Code-behind for a WPF user control whose constructor loads its XAML layout and does nothing
 * more.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    /// <summary>
    /// Interaction logic for InadequacySummaryView.xaml
    /// </summary>
    public partial class InadequacySummaryView : UserControl
    {
        public InadequacySummaryView()
        {
            InitializeComponent();
        }
    }
}
