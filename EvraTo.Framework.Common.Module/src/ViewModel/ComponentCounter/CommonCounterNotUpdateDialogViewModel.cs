/*
 * Shows a list of components whose counters have not been updated. Refresh passes the dialog
 * parameter to ExtractParameters, which builds ComponentList only when that parameter is a
 * List<NonUpdatedCounterComponentResponse>, wrapping each response in a row view model. In design
 * mode the constructor fills three sample rows instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ComponentCounter
{
    public partial class CommonCounterNotUpdateDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel> _componentList;
        private string _alertMessage;

        #endregion

        #region Constructor

        /// <summary>
        /// Sample rows are added only in design mode; at run time the list stays null until Refresh
        /// receives a matching list.
        /// </summary>
        public CommonCounterNotUpdateDialogViewModel() : base("Component Counters Not Updated", "Component Counters Not Updated dialog")
        {
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();

                // use dummy Data
                this.ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(navigationContext);

                this.ComponentList.Add(new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                {
                    ComponentName = "Acme Component",
                    CounterType = "Hours",
                    LastUpdatedOn = DateTime.Now,
                    Total = 1234
                }, navigationContext));

                this.ComponentList.Add(new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                {
                    ComponentName = "Main engine",
                    CounterType = "Revolutions",
                    LastUpdatedOn = DateTime.Now,
                    Total = 11
                }, navigationContext));

                this.ComponentList.Add(new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                {
                    ComponentName = "Keyboard wire",
                    CounterType = "Event(s)",
                    LastUpdatedOn = DateTime.Now,
                    Total = 34
                }, navigationContext));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the components the dialog is opened with.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        /// <summary>
        /// A null parameter or any other type fails the type test and leaves ComponentList
        /// unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is List<NonUpdatedCounterComponentResponse>)
                InitialiseComponentList(parameter as List<NonUpdatedCounterComponentResponse>);
        }

        /// <summary>
        /// A null or empty list gives an empty collection rather than null. For example, two
        /// responses produce two row view models, each built with this dialog's NavigationContext.
        /// </summary>
        private void InitialiseComponentList(List<NonUpdatedCounterComponentResponse> componentList)
        {
            if (componentList != null && componentList.Any())
                this.ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(this.NavigationContext, componentList.Select(component => new NonUpdatedCounterComponentResponseViewModel(component, this.NavigationContext)));
            else
                this.ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(this.NavigationContext);
        }     

        /// <summary>
        /// Cleans the row collection before the base cleanup; ComponentList reads null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }
           
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment so the view picks up a replaced
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel> ComponentList
        {
            get { return _componentList; }
            set
            {
                _componentList = value;
                RaisePropertyChanged(() => ComponentList);
            }
        }
    }
}
