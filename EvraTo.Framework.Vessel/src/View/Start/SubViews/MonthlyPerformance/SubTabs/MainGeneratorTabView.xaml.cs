/*
 * Code-behind for a WPF user control whose constructor, like the analysis view's, only loads the
 * control's XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Resource.Model;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorTabView.xaml
    /// </summary>
    public partial class MainGeneratorTabView : UserControl
    {
        public MainGeneratorTabView()
        {
            // Builds the control from its markup; any constructor code that reads named elements
            // has to come after this call.
            InitializeComponent();
        }
    }
}
