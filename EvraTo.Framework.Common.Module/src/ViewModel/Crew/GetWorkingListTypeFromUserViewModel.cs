/*
 * Lets the user pick one CrewWorkingListType value and hands the choice back to whoever opened the
 * view through a callback object. The constructor builds the choice list from every enum value.
 * Refresh keeps the WorkingListParameters it receives and preselects its default type. Apply
 * reports the chosen value through OnApplyType and closes after save, while Close reports null
 * before closing.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    using ModuleNavigation.Common;
    using Common.Module.ViewModelBase;
    using Framework.Common.ViewModel;
    using Resource.Common.Resources;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using System.Linq;
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Extensions;

    public partial class GetWorkingListTypeFromUserViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Set only by Refresh. While it is null, Apply and Close skip the callback and just close.
        /// </summary>
        WorkingListParameters _workingListParameters;
        private string _selectedWorkingListTypeId;
        private List<Lookup> _workingListTypes;
        #endregion
        #region Public Properties
        #region Command properties

        private RelayCommand _applyCommand;
        public RelayCommand ApplyCommand
        {
            get
            {
                // Built on first access and reused. It has no CanExecute, so Apply stays enabled
                // even when nothing is selected.
                if (_applyCommand == null) _applyCommand = new RelayCommand(Apply);
                return _applyCommand;
            }
        }
        #endregion
        #endregion

        #region Constructor		
		/// <summary>
        /// Initializes a new instance of GetWorkingListTypeFromUserViewModel.
        /// </summary>
        public GetWorkingListTypeFromUserViewModel() : base("Working List Type", "Working List Type", new ResourceIcon(string.Empty))
        {
            if (base.IsInDesignMode)
            {
                //Example for design time data loading
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }

            // Each Identifier is the key value string from EnumsHelper.GetKeyValue. This is the
            // same form Refresh writes into SelectedWorkingListTypeId and Apply turns back into an
            // enum, so a selected id is meaningful only if it matches one of these identifiers.
            WorkingListTypes = EnumsHelper.GetValues<CrewWorkingListType>().Select(value => new Lookup
            {
                Identifier = EnumsHelper.GetKeyValue(value),
                Description = EnumsHelper.GetDescription(value)
            }).ToList();
        }
        #endregion

        #region Public Methods
        protected override void Refresh(object parameter)
        {
            // A parameter of any other type, or null, leaves the field null, which turns Apply and
            // Close into plain closes.
            _workingListParameters = parameter as WorkingListParameters;

            if (_workingListParameters != null)
            {
                // Preselects the caller's default using the same key value form as the list
                // identifiers. Without parameters the previous selection is kept.
                SelectedWorkingListTypeId = EnumsHelper.GetKeyValue(_workingListParameters.DefaultTypeSelectionOnLoad);
            }
        }

        public override void Close()
        {
            if (_workingListParameters != null)
            {
                // A null type tells the caller that the dialog was closed without applying a
                // choice.
                _workingListParameters.OnApplyType(null);
            }

            base.Close();
        }
        #endregion

        #region Command Methods
		private void Apply()
        {
            if (_workingListParameters != null)
            {
                // The selected identifier is mapped back to a CrewWorkingListType by its key value
                // before it is handed to the caller.
                _workingListParameters.OnApplyType(EnumsHelper.TryGetEnumById<CrewWorkingListType>(SelectedWorkingListTypeId));
            }

            this.CloseAfterSave();
        }
        #endregion

        public string SelectedWorkingListTypeId
        {
            get { return _selectedWorkingListTypeId; }
            set
            {
                _selectedWorkingListTypeId = value;
                RaisePropertyChanged(() => SelectedWorkingListTypeId);
            }
        }

        public List<Lookup> WorkingListTypes
        {
            get { return _workingListTypes; }
            set
            {
                _workingListTypes = value;
                RaisePropertyChanged(() => WorkingListTypes);
            }
        }
    }
}
