/*
 * Code-behind for the Max hazardous occurrences view; its constructor only loads the XAML, and
 * ModuleInit registers it under a navigation key.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View
{
    /// <summary>
    /// Interaction logic for HazardousOccurrencesMaxView.xaml
    /// </summary>
    public partial class HazardousOccurrencesMaxView : UserControl
    {
        public HazardousOccurrencesMaxView()
        {
            InitializeComponent();
        }
    }
}
