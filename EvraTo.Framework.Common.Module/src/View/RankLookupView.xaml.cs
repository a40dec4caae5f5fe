/*
 * Code-behind for a WPF user control whose markup holds all content; construction simply loads it.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for RankLookupView.xaml
    /// </summary>
    public partial class RankLookupView : UserControl
    {
      
        public RankLookupView()
        {
            // Builds the control from markup; must precede touching named elements.
            InitializeComponent();          
        }
    }
}
