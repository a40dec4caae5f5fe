/*
 * Code-behind for a WPF user control that does nothing but load its XAML-defined layout, with no
 * data context or event handling set up in code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using ViewModelBase = GalaSoft.MvvmLight.ViewModelBase;
using EvraTo.Framework.Common.Module;
using Unity;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for AddSparesDialogView.xaml
    /// </summary>
    public partial class AddSparesDialogView : UserControl
    {
        public AddSparesDialogView()
        {
            // Builds the element tree declared in the XAML, so the control is empty without it and
            // must run before named elements are used.
            InitializeComponent();

        }
    }
}
