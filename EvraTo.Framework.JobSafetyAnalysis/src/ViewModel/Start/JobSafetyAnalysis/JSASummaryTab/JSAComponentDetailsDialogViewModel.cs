/*
 * Shows a list of job safety analysis component details in a dialog. Refresh expects a List of
 * JSAComponentDetail and wraps each item in a JSAComponentDetailViewModel that shares this
 * dialog's navigation context. The wrapped items are published through ComponentList, and Cleanup
 * empties and releases that collection.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Events;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class JSAComponentDetailsDialogViewModel : BaseNavigationViewModel
    {

        #region Fields

        SpecialisedObservableCollection<JSAComponentDetailViewModel> _componentList;
        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<JSAComponentDetailViewModel> ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public JSAComponentDetailsDialogViewModel() : base("View Components", "View Components")
        {
        }

        #endregion

        #region Public Methods
        protected override void Refresh(object parameter)
        {
            List<JSAComponentDetail> param = parameter as List<JSAComponentDetail>;

            // Every refresh replaces the collection with a new one, so items never build up across
            // refreshes.
            ComponentList = new SpecialisedObservableCollection<JSAComponentDetailViewModel>();
            // An empty list, a null parameter or a parameter of another type all end with
            // ComponentList set to null rather than to an empty collection.
            if (param != null && param.Any() && ComponentList != null)
            {
                param.ForEach(x => ComponentList.Add(new JSAComponentDetailViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentList = null;
            }
        }
        public override void Cleanup()
        {
            if (ComponentList != null)
            {
                // The collection is cleared before the reference is dropped, so any view still
                // bound to it sees it emptied.
                ComponentList.Clear();
                ComponentList = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}
