/*
 * Defines a WPF user control whose visual content comes entirely from its XAML markup, with
 * code-behind that only builds that markup when the control is created.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    using Unity;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Events;
    using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
    using CommonServiceLocator;
    using EvraTo.Framework.Resource.Controls;
    using Telerik.Windows.Controls.Docking;
    using EvraTo.Framework.Resource.Dialogs;
    using EvraTo.Framework.Common;
    using Telerik.Windows.Controls.GridView.Implementation;
    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// Interaction logic for ExtraCrewSummaryStartView_MV.xaml
    /// </summary>
    public partial class ExtraCrewSummaryStartView_MV : UserControl
    {
        /// <summary>
        /// The constructor takes no arguments, so XAML or other code can create the control
        /// directly.
        /// </summary>
        public ExtraCrewSummaryStartView_MV()
        {
            // This loads the XAML and creates its named elements, so it must run before any code
            // touches them.
            InitializeComponent();
        }
    }
}
