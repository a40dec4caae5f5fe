/*
 * Partial WPF view class whose constructor loads its paired XAML markup to build the element tree.
 */
using EvraTo.Framework.Resource.ViewModel;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for FindSparesView.xaml
    /// </summary>
    public partial class FindSparesView
    {
        public FindSparesView()
        {
            // Builds the element tree and connects any event handlers that the markup names.
            InitializeComponent();
        }
    }
}
