/*
 * Code-behind for a WPF view that adds no logic of its own beyond loading its XAML layout on
 * construction.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.WorkAndRest.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows;
using CommonServiceLocator;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for ReportMonthlyBlankTemplateView.xaml
    /// </summary>
    public partial class ReportMonthlyBlankTemplateView
    {
        public ReportMonthlyBlankTemplateView()
        {
            // InitializeComponent builds the element tree from markup; code touching named
            // elements must run after it.
            InitializeComponent();
        }
    }
}
