/*
 * Code-behind for the office summary XAML view: the constructor loads the markup, and the class
 * adds no behaviour of its own.
 */
using EvraTo.Framework.Common;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.Activities
{
    /// <summary>
    /// Interaction logic for OfficeSummaryView.xaml
    /// </summary>
    public partial class OfficeSummaryView
    {
        public OfficeSummaryView()
        {
            InitializeComponent();
        }

    }
}
