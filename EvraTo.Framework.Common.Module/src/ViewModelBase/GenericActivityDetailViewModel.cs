/*
 * Wraps a GenericActivityDetail entity for editing. On initialisation it starts loading system
 * areas and work-type lookups in parallel, sets up validation and builds a display serial number.
 * The loaded system areas are kept in _result, which the vessel-category change handlers share:
 * when a flag is switched on, they rebuild SystemAreaList from _result, keeping "C" rows for cargo
 * and offshore, "P" rows for leisure, and every row for all-vessel and office template. Every
 * handler first clears SystemAreaId and RalIdType, and the list is left untouched while _result is
 * still empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericActivityDetailViewModel : BaseEntityWrapper<GenericActivityDetail>
    {

        #region PropertyChanged Methods

        List<Lookup> _typeList;
        SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> _systemAreaList;
        SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> _riskAssessmentTypes;
        RiskAssessmentSystemAreaDetail _selectedSystemArea;
        string _genericSerialNo;

        /// <summary>
        /// Reads as default(DateTime) when no entity is attached, and a set is then ignored. Dirty
        /// tracking happens only on a real change, but the notification is raised even when the
        /// value is equal.
        /// </summary>
        public DateTime RagUpdatedOn
        {
            get => Entity?.RagUpdatedOn ?? default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagUpdatedOn, value))
                    {
                        Entity.RagUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedOn);
                }
            }
        }
        /// <summary>
        /// Releases the previous token before creating a new one, so loads from an earlier
        /// initialisation stop. The combined task is not awaited, so validations and the serial
        /// number are set while both loads may still be running.
        /// </summary>
        private void OnInitialised()
        {
            ReleaseCurrentCancelationToken();
            var ct = CreateCurrentCancelationToken();
            var tasks = Task.WhenAll(new Task[]{
                GetSystemAreas(ct),
                GetTypeListAsync(ct)
                });
            CreateValidations();
            if (Entity != null)
            {
                // Pads single-digit references with a zero, for example RagRef 7 gives "G\07" and
                // RagRef 12 gives "G\12".
                GenericSerialNo = (RagRef < 10 ? "G\\0" : "G\\") + RagRef.ToString();              
            }
        }
        private void OnRagIsCargoVesselChanging(ref bool value)
        {
            // Cleared before refiltering, so a selection from the previous list cannot survive
            // into one that may not contain it.
            SystemAreaId = null;
            RalIdType = null;
            // Switching the flag off only clears the selections; the list keeps its current
            // contents.
            if (value == true)
            {
                if (SystemAreaList != null && _result != null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("C")).ToList());
                }
            }
        }
        private void OnRagIsLeisureVesselChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value == true)
            {
                if (SystemAreaList != null && _result != null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("P")).ToList());
                }
            }
        }
        private void OnRagIsAllVesselChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value == true)
            {
                if (SystemAreaList != null && _result != null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result);
                }
            }
        }
        /// <summary>
        /// Uses the same "C" filter as the cargo handler.
        /// </summary>
        private void OnRagIsOffshoreChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value == true)
            {
                if (SystemAreaList != null && _result != null && _result.Any())
                {
                    SystemAreaList.Reset();
                    SystemAreaList.AddRange(_result.Where(x => x.VesselType.Equals("C")).ToList());
                }
            }
        }

        private void OnRagIsOfficeTemplateChanging(ref bool value)
        {
            SystemAreaId = null;
            RalIdType = null;
            if (value == true)
            {
                // Assigns the other category flags on the entity directly and raises their
                // notifications by hand, so all four show as cleared.
                Entity.RagIsAllVessel = false;
                RaisePropertyChanged(() => RagIsAllVessel);
                Entity.RagIsCargoVessel = false;
                RaisePropertyChanged(() => RagIsCargoVessel);
                Entity.RagIsLeisureVessel = false;
                RaisePropertyChanged(() => RagIsLeisureVessel);
                Entity.RagIsOffshore = false;
                RaisePropertyChanged(() => RagIsOffshore);
                if (SystemAreaList != null)
                {
                    // Reset happens even when nothing is loaded yet, leaving the list empty until
                    // _result has rows.
                    SystemAreaList.Reset();
                }
                if (SystemAreaList != null && _result != null && _result.Any())
                {
                    SystemAreaList.AddRange(_result);
                }
                // Set after the list is refilled, so the fixed system area is preselected for
                // office templates.
                SystemAreaId = "OMV003";
            }
            else
            {
                // Turning office template off falls back to all-vessel through the property, while
                // the other flags are cleared on the entity as above.
                RagIsAllVessel = true;
                Entity.RagIsCargoVessel = false;
                RaisePropertyChanged(() => RagIsCargoVessel);
                Entity.RagIsLeisureVessel = false;
                RaisePropertyChanged(() => RagIsLeisureVessel);
                Entity.RagIsOffshore = false;
                RaisePropertyChanged(() => RagIsOffshore);
            }
        }
        #endregion

        #region OnSave
        protected override Task<UpdateResponse<GenericActivityDetail>> ExecuteSave(GenericActivityDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselServiceCoreAPI.SaveGenericActivity(entity, true, token);
        }
        #endregion

        #region Validation
        private void CreateValidations()
        {
            // An empty message means valid; whitespace-only text fails just like blank text.
            AddPropertyValidation(() => RagActivity, () => string.IsNullOrWhiteSpace(RagActivity) ? $"Work/Activity cannot be blank." : string.Empty);
            AddPropertyValidation(() => SystemAreaId, () => string.IsNullOrWhiteSpace(SystemAreaId) ? $"System/Area cannot be blank." : string.Empty);
        }
        #endregion

        private async Task GetSystemAreas(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed, so _result keeps its earlier value, and the busy
                // count is always released in finally.
                _result = await VMService.DataService.VesselServiceCoreAPI.GetTypeWiseSystemAreaDetail(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_result != null && _result.Any())
            {
                // Only leisure gets the "P" rows; any other flag state, including all-vessel and
                // office template, starts with the "C" rows. This replaces the collection
                // instance, while the handlers later refill that instance in place.
                if (RagIsLeisureVessel)
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail>(_result.Where(x => x.VesselType.Equals("P")));
                }
                else
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail>(_result.Where(x => x.VesselType.Equals("C")));
                }
              
            }
        }
        private async Task GetTypeListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Requests only the WorkType lookups; on cancellation TypeList keeps its previous
                // value.
                TypeList = await VMService.DataService.VesselServiceCoreAPI.GetRALookupList(new List<RAAttributeLookupCodes> { RAAttributeLookupCodes.WorkType }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
    }
}
