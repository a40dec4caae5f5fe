/*
 * Drives the appraisal maintainer start screen. It holds the current appraisal collection and
 * exposes commands to add a form, reload the list and open the question library. It also builds a
 * one-item add menu. The list is rebuilt each time Refresh runs, whether from the refresh command
 * or from a bool message on either of the two messenger tokens registered in the constructor.
 * Cleanup unregisters both tokens and releases the menu group and collection.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class AppraisalMaintainerStartViewModel : BaseNavigationViewModel
    {
        private MenuItemGroup _addActionGroup;

        private AppraisalMaintainerCollectionViewModel _appraisalCollection;
        public AppraisalMaintainerCollectionViewModel AppraisalCollection
        {
            get => _appraisalCollection;
            set => Set(() => AppraisalCollection, ref _appraisalCollection, value);
        }
       
        #region Command

        private RelayCommand _addAppraisalFormCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _navigateQuestionLibraryCommand;

        public RelayCommand AddAppraisalFormCommand
        {
            get
            {
                return _addAppraisalFormCommand ??
                   (_addAppraisalFormCommand = new RelayCommand(GetAddAppraisalView));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??
                       (_refreshCommand = new RelayCommand(RefreshList));
            }
        }
        public RelayCommand NavigateQuestionLibraryCommand
        {
            get
            {
                return _navigateQuestionLibraryCommand ??
                    (_navigateQuestionLibraryCommand = new RelayCommand(NavigateQuestionLibrary));
            }
        }

        #endregion
        /// <summary>
        /// Built lazily on first read. CreateAddActionGroup already assigns the field itself, so
        /// the coalescing assignment stores the same instance again.
        /// </summary>
        public MenuItemGroup AddActionGroup => _addActionGroup ?? (_addActionGroup = CreateAddActionGroup());

        public AppraisalMaintainerStartViewModel()
            : base("Appraisal Maintainer", "Appraisal Maintainer", new ResourceIcon("PerformanceGeometry"))
        {
            // Both tokens route to the same handler, which ignores the bool payload, so every such
            // message rebuilds the list.
            Messenger.Default.Register<bool>(this, "RefreshToken", RefreshListAsync);
            Messenger.Default.Register<bool>(this, "GetAppraisalToken", RefreshListAsync);
        }

        protected override void Refresh(object parameter)
        {
            // Assigning a new instance goes through Set, so bound views receive a property change
            // and switch to the new list. The following Refresh call then loads its data.
            AppraisalCollection = new AppraisalMaintainerCollectionViewModel(NavigationContext);            
            AppraisalCollection.Refresh();
        }

        private void RefreshList()
        {
            Refresh(null);
        }

        private void RefreshListAsync(bool obj)
        {
            Refresh(null);
        }

        private MenuItemGroup CreateAddActionGroup()
        {
            _addActionGroup = new MenuItemGroup("");

            MenuItem addCustomIndicatorCategory = new MenuItem("Add", "Add", "PlusGeometry",
                                                                AddAppraisalFormCommand)
            {
                DisplaySize = DisplaySize.PreferIconAndText
            };

            _addActionGroup.Items.Add(addCustomIndicatorCategory);
           
            return _addActionGroup;
        }

        #region Methods

        private void GetAddAppraisalView()
        {
            // Passes null rather than the current navigation context, unlike the question library
            // navigation below, which passes both the context and ID.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAppraisalSystem(null, true, true, true);
        }
        private void NavigateQuestionLibrary()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAppraisalQuestionLibraryView(NavigationContext, ID);
        }
        #endregion

        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "GetAppraisalToken", RefreshListAsync);
            Messenger.Default.Unregister<bool>(this, "RefreshToken", RefreshListAsync);
            
            // Each part is cleaned only if it was created. Nulling the group field means a later
            // read of AddActionGroup would build a fresh group.
            if (_addActionGroup != null)
            {
                _addActionGroup.Cleanup();
                _addActionGroup = null;
            }
            if (AppraisalCollection != null)
            {
                AppraisalCollection.Cleanup();
                AppraisalCollection = null;
            }            
            _addAppraisalFormCommand = null;
            base.Cleanup();
        }
    }
}
