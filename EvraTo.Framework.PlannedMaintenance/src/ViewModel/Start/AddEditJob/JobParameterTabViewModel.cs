/*
 * Shows a job's yes/no parameters as a tab: it asks the vessel service for the copiable
 * maintenance attributes and turns each into an editable row tied to the job. The constructor
 * stores the shared job view model and the view-mode flag, then Refresh starts the load without
 * waiting for it. After the rows are built, FillParameterValues copies matching stored values from
 * the job entity and sets each row's dirty-tracking start point. CheckForDirty reports edits,
 * SetSave writes the edited rows back into the job entity, and Cleanup releases the rows and the
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public class JobParameterTabViewModel : TabItemViewModel
    {
        #region property

        /// <summary>
        /// Job view model that supplies PjbId, IsAdditionalParameterEnable and the Entity whose
        /// AdditionalParameter list is read when filling rows and rewritten by SetSave.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;
        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Null until a load returns at least one attribute, so CheckForDirty, SetSave and Cleanup
        /// all check for null first.
        /// </summary>
        private SpecialisedObservableCollection<PmsAttributeValueParameterViewModel> _additionalParameterList;
        public SpecialisedObservableCollection<PmsAttributeValueParameterViewModel> AdditionalParameterList
        {
            get { return _additionalParameterList; }
            set { Set(() => AdditionalParameterList, ref _additionalParameterList, value); }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        #endregion

        #region constructor

        public JobParameterTabViewModel(INavigationContext navigationContext, bool canChangeTabOnDirty, MaintenanceJobViewModel sharedObject, bool inInViewMode)
            : base(navigationContext, "PARAMETERS", canChangeTabOnDirty)
        {
            SharedObject = sharedObject;
            IsViewMode = inInViewMode;

            OnInitialised();

            // The load starts here, so the list stays empty until the service call completes.
            Refresh(null);
        }

        #endregion

        #region override method

        public override void Refresh(object parameter)
        {
            var token = GetCurrentCancellationToken();
            // The task is not awaited, so Refresh returns at once and the rows appear later, when
            // GetParametersValues resumes.
            var task = GetParametersValues(token);
        }

        #endregion

        #region methode

        private void OnInitialised()
        {
        }

        private async Task GetParametersValues(System.Threading.CancellationToken token)
        {
            // The matching RemoveIsBusy sits in finally, so the busy count is released on success,
            // on cancellation and on any other exception.
            AddIsBusy();
            List<MaintenanceAttributeLookup> attributeLookupList = null;
            try
            {
                attributeLookupList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.OBDCopiable }, token);
            }
            catch (System.OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call leaves attributeLookupList null, and an empty result is also
            // skipped; in both cases the rows from the previous load are kept.
            if (attributeLookupList != null && attributeLookupList.Any())
            {
                // Each successful load builds a fresh collection; the rows of a previous load are
                // released once they are replaced.
                var previousList = AdditionalParameterList;
                AdditionalParameterList = new SpecialisedObservableCollection<PmsAttributeValueParameterViewModel>(NavigationContext);
                if (previousList != null)
                {
                    previousList.ForEach(x => x.Cleanup());
                    previousList.Cleanup();
                }

                attributeLookupList.ForEach(x =>
                {
                    // Each row names the job as its source, through the Job source type and the
                    // job's PjbId; PavId is left unset here and is filled only when a stored value
                    // matches.
                    var parameterBase = new PmsAttributeValueParameterViewModel(new PmsAttributeValueParameter
                    {
                        MlaIdAttribute = x.AttributeId,
                        AttributeName = x.AttributeName,
                        SourceTypeId = EnumsHelper.GetKeyValue(VesselPmsAttributeSource.Job),
                        SourceId = SharedObject.PjbId,
                    }, NavigationContext)
                    {
                        MlaParam = x.MlaParams
                    };
                    AdditionalParameterList.Add(parameterBase);
                });
                // Runs only after every row has been added, so each row can be matched against the
                // stored parameters.
                FillParameterValues();
            }
        }

        private void FillParameterValues()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                AdditionalParameterList.ForEach(x =>
                {
                    // Rows are matched to stored values by MlaIdAttribute, and the first match
                    // wins if that id appears twice; a row with no match is reset to false.
                    var data = SharedObject.Entity.AdditionalParameter != null ? SharedObject.Entity.AdditionalParameter.FirstOrDefault(y => y.MlaIdAttribute == x.MlaIdAttribute) : null;
                    if (data != null)
                    {
                        x.BitValue = data.BitValue;
                        x.PavId = data.PavId;
                    }
                    else
                    {
                        x.BitValue = false;
                    }
                    // This runs after the values are set, so the loaded values become the starting
                    // point and filling the row is not counted as an edit.
                    x.SetStartMarkDirty();
                });
            }
        }

        public bool CheckForDirty()
        {
            // Returns false when nothing has loaded, and true when either the collection or any
            // single row reports a change.
            return AdditionalParameterList != null && (AdditionalParameterList.IsDirty || (AdditionalParameterList.Any() && AdditionalParameterList.Any(x => x.IsDirty)));
        }

        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // A non-empty stored list is cleared and dropped; an empty list is left as it is.
                if (SharedObject.Entity.AdditionalParameter != null && SharedObject.Entity.AdditionalParameter.Any())
                {
                    SharedObject.Entity.AdditionalParameter.Clear();
                    SharedObject.Entity.AdditionalParameter = null;
                }
                // When parameters are disabled, AdditionalParameter stays null after a non-empty
                // list was dropped. When enabled, it holds only the edited rows: with three rows
                // and one toggled, it gets one entry.
                if (SharedObject.IsAdditionalParameterEnable)
                {
                    SharedObject.Entity.AdditionalParameter = new List<PmsAttributeValueParameter>();
                    if (AdditionalParameterList != null && AdditionalParameterList.Any(x => x.IsDirty))
                    {
                        SharedObject.Entity.AdditionalParameter.AddRange(AdditionalParameterList.Where(x => x.IsDirty).Select(y => y.Entity));
                    }
                }

            }
        }

        public override void Cleanup()
        {
            // The backing field is set to null after cleanup, so a second Cleanup call skips this
            // block.
            if (_additionalParameterList != null)
            {
                if (_additionalParameterList.Any())
                {
                    _additionalParameterList.ForEach(x => x.Cleanup());
                }
                _additionalParameterList.Cleanup();
                _additionalParameterList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
