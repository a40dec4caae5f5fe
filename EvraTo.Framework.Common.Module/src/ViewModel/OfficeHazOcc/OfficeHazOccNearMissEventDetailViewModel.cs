/*
 * Wraps a near-miss event detail entity for a WPF view, so that edits to its identifier and text
 * fields write to the entity, mark it dirty and notify bindings. On construction it starts one
 * service request for two lookup lists, which fill the operation and possible-consequence
 * dropdowns, and then registers blank-field validation rules. Saving hands the entity to the
 * hazard occurrence data service. Partial hooks let another part of the class adjust or observe
 * each value around the write, and Cleanup empties the lookup lists before the base cleanup runs.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;

using System.Linq;

using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccNearMissEventDetailViewModel : BaseEntityWrapper<OfficeHazOccNearMissEventDetail>
    {
        #region Properties

        /// <summary>
        /// Returns null while there is no entity, and a write made then is dropped without
        /// notification. The other four entity-backed properties below follow the same pattern.
        /// </summary>
        public string ImrId
        {
            get
            {
                return this.Entity != null ? Entity.ImrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the value by ref, so it can replace it before the
                    // comparison and the write.
                    this.OnImrIdChanging(ref value);

                    // object.Equals tolerates null on either side. Only a real change marks the
                    // entity dirty and fires the Changed hook.
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        base.AddConditionalIsDirty();
                        this.OnImrIdChanged();
                    }
                    // Raised whether or not the stored value changed.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Same guarded pattern as ImrId: a null entity drops the write, and an equal value skips
        /// the dirty mark.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);

                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Bound to the operations dropdown. A blank value fails the validation added in
        /// CreateValidation.
        /// </summary>
        public string OperationId
        {
            get
            {
                return Entity != null ? Entity.OperationId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnOperationIdChanging(ref value);

                    if (!object.Equals(Entity.OperationId, value))
                    {
                        Entity.OperationId = value;
                        base.AddConditionalIsDirty();
                        this.OnOperationIdChanged();
                    }
                    RaisePropertyChanged(() => OperationId);
                }
            }
        }

        /// <summary>
        /// Holds the selected consequence id and is validated against blank like OperationId.
        /// </summary>
        public string PossibleConsequenceId
        {
            get
            {
                return Entity != null ? Entity.PossibleConsequenceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPossibleConsequenceIdChanging(ref value);

                    if (!object.Equals(Entity.PossibleConsequenceId, value))
                    {
                        Entity.PossibleConsequenceId = value;
                        base.AddConditionalIsDirty();
                        this.OnPossibleConsequenceIdChanged();
                    }
                    RaisePropertyChanged(() => PossibleConsequenceId);
                }
            }
        }

        /// <summary>
        /// Free-text field, required by validation.
        /// </summary>
        public string ImmediateActionTaken
        {
            get
            {
                return Entity != null ? Entity.ImmediateActionTaken : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnImmediateActionTakenChanging(ref value);

                    if (!object.Equals(Entity.ImmediateActionTaken, value))
                    {
                        Entity.ImmediateActionTaken = value;
                        base.AddConditionalIsDirty();
                        this.OnImmediateActionTakenChanged();
                    }
                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }

        /// <summary>
        /// Backing field filled by GetDropdownData. Cleanup clears and nulls it directly.
        /// </summary>
        private List<OfficeHazOccAttributeLookupResponse> _operationsLookup;
        public List<OfficeHazOccAttributeLookupResponse> OperationsLookup
        {
            get { return _operationsLookup; }
            set
            {
                // MvvmLight Set stores the value and raises PropertyChanged only when the new
                // reference differs from the old one.
                Set(() => OperationsLookup, ref _operationsLookup, value);
            }
        }

        private List<OfficeHazOccAttributeLookupResponse> _consequencesLookup;
        public List<OfficeHazOccAttributeLookupResponse> ConsequencesLookup
        {
            get { return _consequencesLookup; }
            set
            {
                Set(() => ConsequencesLookup, ref _consequencesLookup, value);
            }
        }

        #endregion

        /// <summary>
        /// The base class is given a freshly created empty entity, so every property starts with
        /// its default value.
        /// </summary>
        public OfficeHazOccNearMissEventDetailViewModel(INavigationContext context,
                                                      bool isStartMarkingDirty)
            : base(new OfficeHazOccNearMissEventDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before the lookups are requested and validation is set up.
            this.OnCreated();
            this.OnInitialised();
        }

        #region Override/New methods
        public void OnInitialised()
        {
            // The returned Task is not awaited, so the constructor returns while the lookup
            // request is still running. Validation is registered in the meantime.
            this.GetDropdownData();

            this.CreateValidation();
        }

        /// <summary>
        /// Passes the entity and the token straight to the service and returns its response
        /// unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeHazOccNearMissEventDetail>> ExecuteSave(OfficeHazOccNearMissEventDetail entity,
                                                          CancellationToken token)
        {
            UpdateResponse<OfficeHazOccNearMissEventDetail> response = await VMService.DataService.VesselHazoccService.SaveOfficeNearMissEventDetail(entity, token);

            return response;
        }
        #endregion

        #region Private methods
        private void CreateValidation()
        {
            // Each rule returns an empty string when valid and a message otherwise.
            // Whitespace-only input such as "  " counts as blank.
            AddPropertyValidation(() => OperationId, () => string.IsNullOrWhiteSpace(OperationId) ? "Operation cannot be blank." : string.Empty);
            AddPropertyValidation(() => PossibleConsequenceId, () => string.IsNullOrWhiteSpace(PossibleConsequenceId) ? "Possible consequences cannot be blank." : string.Empty);
            AddPropertyValidation(() => ImmediateActionTaken, () => string.IsNullOrWhiteSpace(ImmediateActionTaken) ? "Action taken cannot be blank." : string.Empty);
        }

        private async Task GetDropdownData()
        {
            // The busy marker is removed in the finally block, so it is released on success,
            // cancellation or any other exception.
            base.AddIsBusy();

            // Any earlier token is released before a new one is created, so this call works with a
            // fresh token.
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();

            // Both codes go into one request, and the combined reply is split by LookupCode below.
            var lookupCodes = new List<string>()
            {
                EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ONMOP),
                EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ONMPC)
            };

            // Stays null when the request is cancelled, which makes the check below skip the
            // assignment.
            List<OfficeHazOccAttributeLookupResponse> result = null;
            try
            {
                result = await VMService.DataService.VesselHazoccService.GetOfficeHazOccAttributeLookup(new OfficeHazOccAttributeLookupRequest() { LookupCodes = lookupCodes }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            // When the result is null or empty, the existing lookup lists are left as they were.
            if (result != null && result.Any())
            {
                // For example, a reply of five items, three carrying the ONMOP code and two the
                // ONMPC code, yields three operations and two consequences. Items with any other
                // code are dropped.
                OperationsLookup = new List<OfficeHazOccAttributeLookupResponse>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ONMOP)));
                ConsequencesLookup = new List<OfficeHazOccAttributeLookupResponse>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ONMPC)));

            }

        }

        /// <summary>
        /// The fields are cleared and nulled directly rather than through the setters, so no
        /// PropertyChanged is raised for them.
        /// </summary>
        public override void Cleanup()
        {
            if (_operationsLookup != null)
            {
                _operationsLookup.Clear();
                _operationsLookup = null;
            }
            if (_consequencesLookup != null)
            {
                _consequencesLookup.Clear();
                _consequencesLookup = null;
            }
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Hooks declared without bodies here. When no other part of the class implements them, the
        /// calls in the setters are removed when the code is compiled.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnOperationIdChanging(ref string value);
        partial void OnOperationIdChanged();
        partial void OnPossibleConsequenceIdChanging(ref string value);
        partial void OnPossibleConsequenceIdChanged();
        partial void OnImmediateActionTakenChanging(ref string value);
        partial void OnImmediateActionTakenChanged();
    }
}
