/*
 * Backs the dialog for adding or editing a vessel's propeller pitch. Initialise fills the
 * pitch-type list and registers validation. Refresh reads VesselId and ParentId and starts
 * GetPropellerPitch, which loads the record through the vessel service. A record without a pitch
 * value opens in add mode with defaults; otherwise the record is edited. The child PropellerPitch
 * view model holds the data and performs the save. This class maps the pitch code to
 * SelectedPitchType, relays the child's command changes, and after a successful save notifies
 * listeners registered under the parent id, then closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Equipment
{
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditPropellerPitchViewModel : BaseNavigationViewModel
    { 
        #region Variables

        #region private        
        /// <summary>
        /// Both are filled by Refresh. _vesselId keys the load, and _parentId is the Messenger
        /// token used to report a successful save.
        /// </summary>
        private string _vesselId { get; set; }
        private string _parentId { get; set; }
        #endregion

        private List<VesselPropellerPitchType> _pitchTypeList;

        private VesselPropellerPitchType _selectedPitchType;

        private VesselPropellerPitchViewModel _propellerPitch;

        #endregion Variables

        #region  Public Properties
        public List<VesselPropellerPitchType> PitchTypeList
        {
            get
            {
                return _pitchTypeList;
            }
            set
            {
                Set(() => PitchTypeList, ref _pitchTypeList, value);
            }
        }

        /// <summary>
        /// Each change writes the type's key value into VESPitch. Type F makes the mean mandatory;
        /// any other type clears IsMeanMandatory and VESCountFit and resets VESPropPitch to 0.000.
        /// Nothing happens before PropellerPitch is loaded.
        /// </summary>
        public VesselPropellerPitchType SelectedPitchType
        {
            get
            {
                return _selectedPitchType;
            }
            set
            {
                if (Set(() => SelectedPitchType, ref _selectedPitchType, value))
                {
                    if (PropellerPitch != null)
                    {
                        PropellerPitch.VESPitch = EnumsHelper.GetKeyValue<VesselPropellerPitchType>(SelectedPitchType);
                        if (SelectedPitchType == VesselPropellerPitchType.F)
                        {
                            PropellerPitch.IsMeanMandatory = true;
                        }
                        else
                        {
                            PropellerPitch.IsMeanMandatory = PropellerPitch.VESCountFit = false;
                            PropellerPitch.VESPropPitch = 0.000M;
                        }
                    }
                }
            }
        }

        public VesselPropellerPitchViewModel PropellerPitch
        {
            get
            {
                return _propellerPitch;
            }
            set
            {
                Set(() => PropellerPitch, ref _propellerPitch, value);
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// In design mode the pitch-type list is filled so the designer can show the choices.
        /// </summary>
        public AddEditPropellerPitchViewModel() : base(null, null, (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                BindLookups();
                VesselPropellerPitchViewModel entity = new VesselPropellerPitchViewModel(
                    new VesselPropellerPitch() 
                    {
                        VESCountFit = true,
                        VESPitch = "F",
                        VESPropPitch = 2.19m
                    }, NavigationContext);
            }
        }

        #endregion Constructors

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Commands

        #region Overrides

        protected override void Initialise()
        {
            BindLookups();
            CreateValidationRules();
        }

        #endregion Overrides

        #region Function

        /// <summary>
        /// Does nothing unless the parameter is a dictionary, and then needs both keys present.
        /// Convert.ToString turns a null value into an empty string, which skips the load. The load
        /// is not awaited, so Refresh returns before PropellerPitch is set.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;

            if (parameters != null)
            {
                _vesselId = Convert.ToString(parameters["VesselId"]);
                _parentId = Convert.ToString(parameters["ParentId"]);

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    var data = GetPropellerPitch();
                }
            }
        }

        /// <summary>
        /// Holds the busy count for the duration of the request and gives this call a new
        /// cancellation token after releasing the current one. A cancelled request leaves response
        /// null, so nothing is changed. The finally block removes the busy count even when another
        /// exception escapes.
        /// </summary>
        private async Task GetPropellerPitch()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelationToken = CreateCurrentCancelationToken();

            VesselPropellerPitch response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselPropellerPitch(_vesselId, cancelationToken);
            }
            catch (OperationCanceledException) { /* IGNORE */ }
            finally
            {
                RemoveIsBusy();
            }

            if(response != null)
            {
                // A returned record with no pitch value means nothing is stored yet. In that case
                // a new child is created for this vessel with the mean mandatory and the pitch at
                // 0.000.
                if(!response.VESPropPitch.HasValue)
                {
                    PropellerPitch = new VesselPropellerPitchViewModel(NavigationContext, false);
                    PropellerPitch.VesselId = _vesselId;
                    PropellerPitch.IsMeanMandatory = true;
                    PropellerPitch.VESPropPitch = 0.000M;
                    Description = Title = "Add Propeller Pitch";
                }
                else
                {
                    PropellerPitch = new VesselPropellerPitchViewModel(response, NavigationContext, false);
                    Description = Title = "Edit Propeller Pitch";
                }

                PropellerPitch.SetStartMarkDirty();

                // These handlers are removed again in Cleanup; they route the child's command
                // refreshes and save results back to this dialog.
                PropellerPitch.RaiseExternalCommandChanges += RaiseCommandChanges;

                PropellerPitch.SaveExecuted += PropellerPitch_SaveExecuted;

                // Converts the stored key value back to an enum name and parses it. If the type
                // differs from the current one, the setter re-applies its rules, so for a non-F
                // type the loaded pitch is reset to 0.000.
                SelectedPitchType = (VesselPropellerPitchType)Enum.Parse(typeof(VesselPropellerPitchType), EnumsHelper.GetEnumItemFromKeyValue(typeof(VesselPropellerPitchType), PropellerPitch.VESPitch));
                
            }
        }

        /// <summary>
        /// Only a result whose Data is true is forwarded, as that bool, to listeners under
        /// _parentId, and only then does the dialog close. A false or null result leaves it open.
        /// </summary>
        private void PropellerPitch_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if(eventArgs != null)
            {
                if(eventArgs.Data)
                {
                    Messenger.Default.Send<bool>(eventArgs.Data, _parentId);
                    CloseAfterSave();
                }
            }
        }

        private void BindLookups()
        {
            // Holds every enum value except Not_applicable, so that type cannot be picked in the
            // dialog.
            PitchTypeList = Enum.GetValues(typeof(VesselPropellerPitchType)).OfType<VesselPropellerPitchType>().Except(new[] { VesselPropellerPitchType.Not_applicable }).ToList();
        }

        /// <summary>
        /// Save stays disabled until a record is loaded and changed. The child's
        /// RaiseExternalCommandChanges keeps this check current.
        /// </summary>
        private bool CanSave()
        {
            return PropellerPitch != null && PropellerPitch.IsDirty;
        }

        /// <summary>
        /// Both validations run before the test, so errors are reported on this view model and on
        /// the child together. The save is started but not awaited; its outcome comes back through
        /// SaveExecuted.
        /// </summary>
        private void Save()
        {
            bool isValid = Validate();
            bool isChildValid = PropellerPitch.Validate();

                    if (PropellerPitch.IsDirty && isValid && isChildValid)
                    {
                        var data = SavePropellerPitch();
                    }
        }

        /// <summary>
        /// Keeps the dialog busy while the child saves. Cancellation is swallowed, and the busy
        /// count is always removed.
        /// </summary>
        private async Task SavePropellerPitch()
        {
            AddIsBusy();

            try
            {                
                await PropellerPitch.Save();
            }
            catch (OperationCanceledException) { /* IGNORE */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refreshes Save's CanExecute if the command exists, then lets the base class raise its
        /// own changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SelectedPitchType,
              () =>
              {
                  return string.Empty;
              });
        }

        /// <summary>
        /// Unsubscribes from the child before cleaning it up, so its events no longer reach this
        /// instance. The command and the pitch-type list are dropped, and the next access to
        /// SaveCommand builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (PropellerPitch != null)
            {
                PropellerPitch.RaiseExternalCommandChanges -= RaiseCommandChanges;
                PropellerPitch.SaveExecuted -= PropellerPitch_SaveExecuted;
                PropellerPitch.Cleanup();
                PropellerPitch = null;
            }

            if(_saveCommand != null)
            {
                _saveCommand = null;
            }

            if(PitchTypeList != null)
            {
                PitchTypeList.Clear();
                PitchTypeList = null;
            }

            base.Cleanup();
        }
        #endregion Function       
    }
}
