/*
 * Backs a navigable component selection view: the user enters a component name, searches a preview
 * list and confirms one result. Refresh reads the caller's callback from a
 * CommonViewNavigationParameter and creates a new preview list seeded with the current
 * ComponentName. Search pushes the name into the list and refreshes it, and Select passes the
 * list's selected item to the callback and closes the view. The Search and Select commands are
 * enabled by ComponentName and the list's selection. RaiseCommandChanges re-evaluates them
 * whenever ComponentName changes and after each search or select.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using System.Windows.Navigation;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Contracts.Custom.ComponentMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MaintainerComponentLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static MaintainerComponentLookupViewModel _instance;

        /// <summary>
        /// Gets the one instance that the view binds to when it is created outside navigation; navigation
        /// sets the view's own view model instead.
        /// </summary>
        public static MaintainerComponentLookupViewModel Instance
        {
            get { return _instance ?? (_instance = new MaintainerComponentLookupViewModel()); }
        }


        /// <summary>
        /// Search clears this flag on its first run; the setter raises change notification so the
        /// view can react.
        /// </summary>
        private bool _isInitialLoad;
        private MaintainerComponentLookupPreviewViewModel _componentsList;
        private String _componentName;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        /// <summary>
        /// Copied from the navigation parameter in Refresh and invoked by Select; it stays null if
        /// the view is opened with any other parameter.
        /// </summary>
        public Action<BaseScrollItem<GenericComponentSearchResponse>> OnSelectedComponentChange;

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public MaintainerComponentLookupPreviewViewModel ComponentsList
        {
            get { return _componentsList; }
            set { Set(() => ComponentsList, ref _componentsList, value); }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                // Set returns true only when the value actually changes, so typing "a" into an
                // empty box enables Search, and clearing it to whitespace disables it again.
                if (Set(() => ComponentName, ref _componentName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get 
            {
                // Created on first access; CanSearch enables the command only for a non-blank
                // ComponentName.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); 
            }

        }

        public RelayCommand SelectCommand
        {
            get
            {
                // CanSelect enables the command only once the preview list exists and has a
                // selected item.
                return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
            }
        }

        public MaintainerComponentLookupViewModel() : base("Component Lookup", "Component Lookup")
        {
            // Design-time sample data only; at run time the list is built in Refresh.
            if (IsInDesignMode)
            {
                ComponentName = "a";
                ComponentsList = new MaintainerComponentLookupPreviewViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "A & A MANUFACTURING COMPANY");
                ComponentsList.Refresh();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
            {
                // Both commands are refreshed so bound buttons follow changes to ComponentName and
                // to the list's selection.
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the caller's callback from the parameter the lookup is opened with and builds the
        /// list.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Stores the callback first, so a later Select has a target for the chosen item.
            ExtractParameters(parameter);
            // Each Refresh replaces the list with a new one filtered by the current ComponentName,
            // then subscribes OnSelectedItemChanged to the new list's selection changes.
            ComponentsList = new MaintainerComponentLookupPreviewViewModel(NavigationContext, ComponentName);
            ComponentsList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        private void ExtractParameters(Object parameter)
        {
            // For any other parameter type, or null, OnSelectedComponentChange keeps its previous
            // value.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter navParameter = parameter as CommonViewNavigationParameter;
                if (navParameter != null)
                {
                    OnSelectedComponentChange = navParameter.OnSelectedComponentChanged;
                }
            }
        }

        private bool CanSearch()
        {
            return !String.IsNullOrWhiteSpace(ComponentName);
        }

        private void Search()
        {
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
            // Before Refresh has created a list, a search only re-evaluates the command states.
            if (_componentsList != null)
            {
                ComponentsList.ComponentName = ComponentName;
                ComponentsList.Refresh();
            }
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return ComponentsList != null && ComponentsList.SelectedItem != null;
        }

        private void Select()
        {
            // Without a selection the callback is skipped but the view still closes, so the
            // caller's current value is left unchanged.
            if (CanSelect())
            {
                RaiseOnSelectedComponentChange();
            }
            RaiseCommandChanges();
            Close();
        }

        private void RaiseOnSelectedComponentChange()
        {
            // Both must be present; the selected item is passed as-is and may be null if the
            // selection was cleared.
            if (OnSelectedComponentChange != null && ComponentsList != null)
            {
                OnSelectedComponentChange(ComponentsList.SelectedItem);
            }
        }
    }
}
