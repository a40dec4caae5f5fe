/*
 * Edits a list of vessel contract value rows in a dialog and returns the edited entities to the
 * caller. Refresh builds an editable collection from the caller's "Entity" list and a lookup
 * collection from "ParameterTypeList", and keeps the "ActionToBePerformed" callback. The editable
 * collection validates each modified row through the row's own Validate. It then marks itself
 * dirty and calls back into the dialog's RaiseCommandChanges. Save passes the entities of all rows
 * to the callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    public class EditContractValueDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback that receives the saved list; when it is null, Save neither calls back nor
        /// closes the dialog.
        /// </summary>
        private Action<object> _contractValueReturnAction;
        private EditContractValueEditableViewModel _contractValueList;
        private SpecialisedObservableCollection<LookupViewModel> _contractLength;
        private RelayCommand _saveCommand;

        
        public EditContractValueEditableViewModel ContractValueList
        {
            get { return _contractValueList; }
            set { Set(() => ContractValueList, ref _contractValueList, value); }
        }

        public SpecialisedObservableCollection<LookupViewModel> ContractLength
        {
            get { return _contractLength; }
            set { Set(() => ContractLength, ref _contractLength, value); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }

        public EditContractValueDialogViewModel() : base("Contract Value", "Contract Value", null)
        {
        }
        protected override void Refresh(object parameter)
        {
           
            // Both collections are recreated on each refresh, so earlier rows and lookups are
            // discarded. The dialog's RaiseCommandChanges is passed in to run after each row
            // update.
            ContractValueList = new EditContractValueEditableViewModel(NavigationContext, RaiseCommandChanges);
            ContractLength = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);

            Dictionary<string, object> paramDict = null;
            if (parameter is Dictionary<string, object>)
            {
                paramDict = (Dictionary<string, object>)parameter;
            }

            if (paramDict != null)
            {
                if (paramDict.ContainsKey("Entity"))
                {
                    // Direct casts here and for "ParameterTypeList" throw InvalidCastException if
                    // the caller passes another type.
                    List<VesselContractValueDetails> _details = (List<VesselContractValueDetails>)paramDict["Entity"];
                    if (_details != null && _details.Any())
                    {
                        ContractValueList.AddRange(_details.Select(x => new VesselContractValueDetailsViewModel(x, NavigationContext)).ToList());
                    }

                }

                if (paramDict.ContainsKey("ParameterTypeList"))
                {
                    List<Lookup> _parameterType = (List<Lookup>)paramDict["ParameterTypeList"];

                    if (_parameterType != null && _parameterType.Any())
                    {
                        ContractLength.AddRange(_parameterType.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
                    }

                }

                if (paramDict.ContainsKey("ActionToBePerformed"))
                {
                    // Unlike the casts above, "as" yields null for a value of another type, which
                    // turns Save into a no-op.
                    _contractValueReturnAction = paramDict["ActionToBePerformed"] as Action<object>;
                }
            }

        }

        private void Save()
        {
            if (_contractValueReturnAction != null)
            {
                // Sends a new list of the underlying entities, one per row, in collection order.
                _contractValueReturnAction(ContractValueList.Select(x => x.Entity).ToList());
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if(_contractLength != null)
            {
                _contractLength.Cleanup();
                _contractLength = null;
            }

            if (_contractValueList != null)
            {
                _contractValueList.Cleanup();
                _contractValueList = null;
            }

            _contractValueReturnAction = null;
            _saveCommand = null;
            base.Cleanup();
        }
    }

    public class EditContractValueEditableViewModel : BaseEditableCollection<VesselContractValueDetailsViewModel>
    {
        /// <summary>
        /// Callback run after each row update; only the two-argument constructor sets it.
        /// </summary>
        private Action _onSelectedItemChanged;


        public EditContractValueEditableViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public EditContractValueEditableViewModel(INavigationContext navigationContext,Action onSelectedItemChanged) : base(navigationContext)
        {
            _onSelectedItemChanged = onSelectedItemChanged;
        }

        /// <summary>
        /// Loads nothing; the rows come only from the dialog's AddRange.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
           
        }

        /// <summary>
        ///     Method will validate the passed item on modification
        /// </summary>
        /// <param name="item">Item for validation</param>
        /// <param name="oldValues">Contains previous values of model</param>
        /// <returns>Returns False if validation failed, otherwise True</returns>
        protected override bool ValidateItem(VesselContractValueDetailsViewModel item,
             IDictionary<string, object> oldValues)
        {
            // oldValues is not consulted; the result depends only on the row's current state.
            if (!item.Validate())
            {
                return false;
            }
            return true;
        }

        protected override void UpdateItem(VesselContractValueDetailsViewModel item)
        {
            // The dirty flag and the dialog notification come before the base update; the dialog's
            // callback is its RaiseCommandChanges, which re-checks command states.
            AddIsDirty();
            _onSelectedItemChanged();
            base.UpdateItem(item);
        }

        public override void Cleanup()
        { 
            // Releases the reference to the dialog's method before the base cleanup runs.
            _onSelectedItemChanged = null;
            base.Cleanup();
        }

    }
}
