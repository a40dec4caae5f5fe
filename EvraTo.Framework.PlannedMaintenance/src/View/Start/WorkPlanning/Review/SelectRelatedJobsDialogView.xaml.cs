/*
 * WPF user control code-behind with an empty constructor apart from loading its XAML; all content
 * is declared in markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Review
{
    /// <summary>
    /// Interaction logic for SelectRelatedJobsDialogView.xaml
    /// </summary>
    public partial class SelectRelatedJobsDialogView : UserControl
    {
        public SelectRelatedJobsDialogView()
        {
            // Must run first in the constructor, because it creates the child elements defined in
            // the XAML.
            InitializeComponent();
        }
    }
}
