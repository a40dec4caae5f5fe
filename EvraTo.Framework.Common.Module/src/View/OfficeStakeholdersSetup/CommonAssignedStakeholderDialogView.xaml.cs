/*
 * Code-behind that builds its own view model, binds it as the DataContext, and hides the hosting
 * window when the view model raises DialogClose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;

namespace EvraTo.Framework.Common.Module.View.OfficeStakeholdersSetup
{
    /// <summary>
    /// Interaction logic for CommonAssignedStakeholderDialogView.xaml
    /// </summary>
    public partial class CommonAssignedStakeholderDialogView : UserControl
    {
        public CommonAssignedStakeholderDialogView()
        {
            InitializeComponent();

            // The view model is created here rather than supplied, so each instance of this
            // control gets a fresh one.
            CommonAssignedStakeholderDialogViewModel objCommonAssignedStakeholderDialogViewModel = new CommonAssignedStakeholderDialogViewModel();
            this.DataContext = objCommonAssignedStakeholderDialogViewModel;

            objCommonAssignedStakeholderDialogViewModel.DialogClose += delegate (object sender, EventArgs e)
            {
                // Looks up the window that currently hosts this control.
                Window window = Window.GetWindow(this);
                // Hide keeps the window object alive so it can be shown again, unlike Close.
                window.Hide();
            };
        }
    }
}
