/*
 * Code-behind for a WPF user control with no logic of its own; what it shows and binds comes from
 * its XAML markup, which the constructor loads.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Utilities;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls.Primitives;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView.Grouping;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for MultiServiceCrewSummaryStartView_MV.xaml
    /// </summary>
    public partial class MultiServiceCrewSummaryStartView_MV : System.Windows.Controls.UserControl
    {
        #region Constructor

        public MultiServiceCrewSummaryStartView_MV()
        {
            // Loads the control's XAML and assigns its named elements; it must run before any code
            // touches those elements, or they stay null.
            InitializeComponent();           
        }

        #endregion Constructor

    }
}
