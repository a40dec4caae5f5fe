/*
 * Wraps a NearMissEventDetail entity for editing and saving a near miss report. Each editable
 * property reads from and writes through to the entity. A write marks the view model dirty only
 * when the value really changes. The dropdown data comes from the hazardous occurrence services.
 * Operations and report types load concurrently under one cancellation token, and potential
 * consequences load afterwards under a fresh token, filtered by the chosen report type. The report
 * type list also supplies the Comment shown for the current ImdId.
 */
using System;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    /// <summary>
    /// View model class for the Near Miss Event report type.
    /// </summary>
    public partial class NearMissEventDetailViewModel : BaseEntityWrapper<NearMissEventDetail>
    {
        #region Constructor

        /// <summary>
        /// Builds a view model around a freshly created entity and passes true as the third base
        /// argument, where the entity-taking constructor passes false.
        /// </summary>
        public NearMissEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new NearMissEventDetail(), context, true, isStartMarkingDirty)
        {
        }

        public NearMissEventDetailViewModel(NearMissEventDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion


        #region Fields

        /// <summary>
        /// Only lookups whose code matches OperationDescriptionLookup are kept here, even though
        /// two codes are requested.
        /// </summary>
        private List<Lookup> _operationsLookup;

        private List<HazOccStatDetailResponse> _consequencesLookup;
        private List<IncidentType> _reportTypes;
        /// <summary>
        /// Derived from the matching report type by SetComment and never written to the entity.
        /// </summary>
        private string _comment;
        #endregion

        #region Methods

        /// <summary>
        /// Delegates the save of the wrapped entity to the vessel hazardous occurrence service and
        /// returns its response unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<NearMissEventDetail>> ExecuteSave(NearMissEventDetail entity,CancellationToken token) {
            var response = await VMService.DataService.VesselHazoccService.SaveNearMissEventDetail(entity, token);
            return response;
        }

        /// <summary>
        /// With no report types loaded, Comment keeps its previous value. With types loaded but
        /// none matching ImdId, it becomes null.
        /// </summary>
        private void SetComment() {
            if(_reportTypes != null && _reportTypes.Any()) {
                var reportType = _reportTypes.FirstOrDefault(x => x.ImdId == ImdId);
                Comment = reportType != null ? reportType.Comment : null;
            }
        }


        /// <summary>
        /// Creates property validations on a set of decided properties
        /// </summary>
        private void CreateValidation() {
            AddPropertyValidation(() => OperationId,
                () => string.IsNullOrWhiteSpace(OperationId)
                    ? "Operation cannot be blank."
                    : string.Empty);
            AddPropertyValidation(() => PossibleConsequenceId,
                () => string.IsNullOrWhiteSpace(PossibleConsequenceId)
                    ? "Possible consequences cannot be blank."
                    : string.Empty);
            AddPropertyValidation(() => ImmediateActionTaken,
                () => string.IsNullOrWhiteSpace(ImmediateActionTaken)
                    ? "Action taken cannot be blank."
                    : string.Empty);
            
            // The generic NearMissEvent report code counts as no selection, so the user must pick
            // a specific report type.
            AddPropertyValidation(() => ImdId,
                () => string.IsNullOrWhiteSpace(ImdId) || string.Equals(ImdId, Enumerations.EnumsHelper.GetKeyValue(HazOccReportCodes.NearMissEvent))
                    ? "Report type is mandatory"
                    : string.Empty);
        }

        /// <summary>
        /// Gets data for the dropdowns.
        /// </summary>
        private async Task GetDropdownData() {
            AddIsBusy();
            // Cancels any earlier load that still holds the shared token before the new token is
            // created, so stale results from an older request are not awaited.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try {

                var taskList = new[] {
                        GetOperationsLookupAsync(token),
                        GetReportTypes(token)
                    };

                // Operations and report types run concurrently; a cancellation in either is
                // swallowed here, while any other exception propagates after the finally block.
                await Task.WhenAll(taskList.ToList());
            }
            catch (OperationCanceledException) {
                /*Just swallow the cancelation exception and proceed to cleanup*/
            }
            finally {
                RemoveIsBusy();
            }

            // Runs only after the busy marker above is removed, and it takes its own busy marker
            // and replaces the token again.
            await GetPotentialConsequencesAsync();

        }

        private async Task GetOperationsLookupAsync(CancellationToken token) {
            var lookupCodes = new List<HazOccStatCodes> {
                HazOccStatCodes.OperationDescriptionLookup,
                HazOccStatCodes.PotentialImpactToLeLookup
            };
            List<Lookup> result = null;

            try {
                result = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(lookupCodes, token);
            }
            catch (OperationCanceledException) {
                /*Just swallow the cancelation exception*/
            }



            // A null or empty result leaves the previous OperationsLookup in place rather than
            // clearing it.
            if (result != null && result.Any()) {
                OperationsLookup = new List<Lookup>(
                    result.Where(x => x.LookupCode == Enumerations.EnumsHelper.GetKeyValue(HazOccStatCodes.OperationDescriptionLookup)));
            }
        }

        private async Task GetPotentialConsequencesAsync() {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // For example, if ImdId equals the NearMissEvent key, ImdId is sent as null, so the
            // consequences are requested without a report type filter; any other ImdId narrows
            // them to that type.
            var request = new HazOccStatDetailRequest {
                LookupCodes = new List<string> {
                    Enumerations.EnumsHelper.GetKeyValue(HazOccStatCodes.PotentialImpactToLeLookup)
                },
                ImdId = string.Equals(ImdId, Enumerations.EnumsHelper.GetKeyValue(HazOccReportCodes.NearMissEvent))
                    ? null
                    : ImdId
            };
            List<HazOccStatDetailResponse> result = null;

            try {
                result = await VMService.DataService.SSMarineAPI.GetHazOccStatDetail(request, token);
            }
            catch (OperationCanceledException) {
                /*Just swallow the cancelation exception and proceed to cleanup*/
            }
            finally {
                RemoveIsBusy();
            }


            // Runs after the busy marker is already removed, so the list and selection updates
            // below happen outside the busy state.
            if (result != null && result.Any()) {
                ConsequencesLookup = new List<HazOccStatDetailResponse>(
                    result.Where(x => x.LookupCode == Enumerations.EnumsHelper.GetKeyValue(HazOccStatCodes.PotentialImpactToLeLookup)));

                // Drops a previously chosen consequence that is not in the newly loaded list,
                // which marks the view model dirty through the property setter.
                if (!string.IsNullOrWhiteSpace(PossibleConsequenceId) &&
                    !ConsequencesLookup.Any(c => string.Equals(c.IadId, PossibleConsequenceId))) {
                    PossibleConsequenceId = null;
                }

                // With exactly one consequence available, it is selected automatically. The value
                // is written straight to the entity, so this selection does not mark the view
                // model dirty; only the change notification is raised.
                if (ConsequencesLookup.Count == 1) {
                    Entity.PossibleConsequenceId = ConsequencesLookup.FirstOrDefault().IadId;
                    RaisePropertyChanged(() => PossibleConsequenceId);
                }
            }
            else {
                // No consequences for this report type clears both the list and any current
                // selection.
                ConsequencesLookup = null;
                PossibleConsequenceId = null;
            }
        }
        /// <summary>
        /// Gets list of IncidentTypes
        /// </summary>
        private async Task GetReportTypes(CancellationToken token) {

            try {
                // The list is filtered to report types under the NearMissEvent code; a
                // cancellation leaves ReportTypes unchanged.
                ReportTypes = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered(Enumerations.EnumsHelper.GetKeyValue(HazOccReportCodes.NearMissEvent), token);
            }
            catch (OperationCanceledException) {
                /*Just swallow the cancelation exception and proceed to cleanup*/
            }
            // Runs even after a cancellation, so Comment is refreshed from whatever list is
            // currently held.
            SetComment();
        }
        /// <summary>
        /// Empties each list instance before dropping the reference, so any other holder of the
        /// same list also sees it empty; base cleanup runs last.
        /// </summary>
        public override void Cleanup() {

            if (_operationsLookup != null) {
                _operationsLookup.Clear();
                _operationsLookup = null;
            }

            if (_consequencesLookup != null) {
                _consequencesLookup.Clear();
                _consequencesLookup = null;
            }

            if (_reportTypes != null) {
                _reportTypes.Clear();
                _reportTypes = null;
            }

            if(_comment != null) {
                _comment = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Properties

        #region Mutable Properies

        /// <summary>
        /// Every entity-backed property below follows the same rule: null when there is no entity,
        /// writes are ignored without an entity, dirty only on a real change, and the change
        /// notification is raised on every write that has an entity, even an unchanged one.
        /// </summary>
        public string ImrId {
            get {
                return Entity != null ? Entity.ImrId : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.ImrId, value)) {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string VesselId {
            get {
                return Entity != null ? Entity.VesselId : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.VesselId, value)) {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string OperationId {
            get {
                return Entity != null ? Entity.OperationId : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.OperationId, value)) {
                        Entity.OperationId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OperationId);
                }
            }
        }

        public string PossibleConsequenceId {
            get {
                return Entity != null ? Entity.PossibleConsequenceId : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.PossibleConsequenceId, value)) {
                        Entity.PossibleConsequenceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PossibleConsequenceId);
                }
            }
        }

        public string ImmediateActionTaken {
            get {
                return Entity != null ? Entity.ImmediateActionTaken : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.ImmediateActionTaken, value)) {
                        Entity.ImmediateActionTaken = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }

        /// <summary>
        /// Changing the report type can change the allowed consequences and the Comment, which
        /// depend on ImdId.
        /// </summary>
        public string ImdId {
            get {
                return Entity != null ? Entity.ImdId : null;
            }
            set {
                if (Entity != null) {
                    if (!Equals(Entity.ImdId, value)) {
                        Entity.ImdId = value;
                        AddConditionalIsDirty();
                        // Called only when the value really changed, after the dirty mark and
                        // before the change notification.
                        OnImdIdChanged();
                    }

                    RaisePropertyChanged(() => ImdId);
                }
            }
        }


        #endregion

        #endregion

        partial void OnImdIdChanged();

        /// <summary>
        /// The lookup setters have no equality check, so every assignment raises a change
        /// notification, including assigning null.
        /// </summary>
        public List<Lookup> OperationsLookup
        {
            get { return _operationsLookup; }
            set
            {
                _operationsLookup = value;
                RaisePropertyChanged(() => OperationsLookup);
            }
        }

        public List<HazOccStatDetailResponse> ConsequencesLookup
        {
            get { return _consequencesLookup; }
            set
            {
                _consequencesLookup = value;
                RaisePropertyChanged(() => ConsequencesLookup);
            }
        }

        public List<IncidentType> ReportTypes
        {
            get { return _reportTypes; }
            set
            {
                _reportTypes = value;
                RaisePropertyChanged(() => ReportTypes);
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                RaisePropertyChanged(() => Comment);
            }
        }
    }
}
