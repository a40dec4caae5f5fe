/*
 * Code-behind for a user control whose constructor only loads the layout declared in its XAML,
 * adding no logic here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class MarineRankLookupView : UserControl
    {
        public MarineRankLookupView()
        {
            InitializeComponent();
        }
    }
}
