/*
 * Code-behind for a WPF user control whose content is declared in its paired XAML; the class
 * itself only loads that markup.
 */
using System.Windows.Controls;


using Unity;

using Telerik.Windows.Controls;

using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.NonCBMJobs
{
    /// <summary>
    ///     Interaction logic for NonCBMDetailsView.xaml
    /// </summary>
    public partial class NonCBMDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public NonCBMDetailsView()
        {
            // Creates the elements declared in the XAML and assigns the named fields; until this
            // call returns those fields are null, so no logic may come before it.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
