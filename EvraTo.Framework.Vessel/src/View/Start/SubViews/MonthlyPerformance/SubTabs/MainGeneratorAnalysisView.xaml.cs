/*
 * WPF user control code-behind whose only job is to build the control from its XAML markup when it
 * is constructed.
 */
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Resource.Model;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorAnalysisView.xaml
    /// </summary>
    public partial class MainGeneratorAnalysisView : UserControl
    {
        public MainGeneratorAnalysisView()
        {
            // Must run first, since it creates the named elements declared in the markup; without
            // it the control stays empty.
            InitializeComponent();
        }
    }
}
