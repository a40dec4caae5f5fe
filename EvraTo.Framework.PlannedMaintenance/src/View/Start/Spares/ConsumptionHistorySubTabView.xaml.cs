/*
 * WPF user control whose code-behind only loads its XAML layout when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for ConsumptionHistorySubTabView.xaml
    /// </summary>
    public partial class ConsumptionHistorySubTabView : UserControl
    {
        public ConsumptionHistorySubTabView()
        {
            // Parses the paired XAML and assigns its named element fields, which stay null until
            // this call runs.
            InitializeComponent();
        }
    }
}
