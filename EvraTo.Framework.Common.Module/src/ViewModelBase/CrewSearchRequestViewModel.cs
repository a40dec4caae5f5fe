/*
 * Exposes a search request entity to data binding as a flat set of properties, each reading from
 * and writing to the wrapped Entity supplied by BaseEntityWrapper. The view model has no fields of
 * its own, so Entity is the only state, shared by every property. Each setter follows the same
 * order: do nothing if no entity is attached, compare the incoming value with the stored one, and
 * on a real change write it and then call AddConditionalIsDirty. It raises a change notification
 * whether or not the value changed. The properties differ only in value type and in how equality
 * is tested for that type.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
    /// <summary>
    /// Any new criterion added to CrewSearchRequest needs a property here in the same shape.
    /// Otherwise bindings cannot reach it, and edits to it never go through AddConditionalIsDirty.
    /// </summary>
    public class CrewSearchRequestViewModel : BaseEntityWrapper<CrewSearchRequest>{
        /// <summary>
        /// Reference-type criterion: the getter yields null both when no entity is attached and
        /// when the entity's own value is null. Callers cannot tell those two cases apart from this
        /// property alone.
        /// </summary>
        public string LastName{
            get => this.Entity?.LastName;
            set{
                // With no entity, the setter drops the value silently and raises no notification,
                // so a bound control keeps showing what the user typed while the getter keeps
                // returning null.
                if (this.Entity is not null){
                    // object.Equals treats two nulls as equal and a null against a string as
                    // unequal, so it never dereferences a null. Strings compare by content,
                    // case-sensitively: "Smith" to "smith" counts as a change, and null to ""
                    // counts as one too.
                    if(object.Equals(this.Entity.LastName, value) == false){
                        this.Entity.LastName = value;
                        // Runs only after the entity already holds the new value, so whatever this
                        // call inspects sees the updated state. Assigning the same value twice
                        // reaches this call once.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings re-read the property
                    // on every assignment. The expression names the property itself rather than a
                    // string literal.
                    RaisePropertyChanged(()=> this.LastName);
                }
            }
        }

        /// <summary>
        /// Same pattern as LastName: no entity means no write and no notification, and null differs
        /// from an empty string.
        /// </summary>
        public string FirstName{
            get => this.Entity?.FirstName;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.FirstName, value) == false){
                        this.Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.FirstName);
                }
            }
        }

        /// <summary>
        /// The identifier is held as a string and compared by exact content. Surrounding whitespace
        /// or a change in case counts as a different value and is recorded as a change.
        /// </summary>
        public string PersonalCompanyNumber{
            get => this.Entity?.PersonalCompanyNumber;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.PersonalCompanyNumber, value) == false){
                        this.Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// Identifier criteria such as this one are stored as strings. Clearing a selection to null
        /// after it held a value is a change, and so is setting an empty string over null.
        /// </summary>
        public string RankId{
            get => this.Entity?.RankId;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.RankId, value) == false){
                        this.Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.RankId);
                }
            }
        }

        /// <summary>
        /// Follows the same string comparison rules as the other identifier properties in this
        /// class.
        /// </summary>
        public string MarineOperationsCrewingOfficeId{
            get => this.Entity?.MarineOperationsCrewingOfficeId;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.MarineOperationsCrewingOfficeId, value) == false){
                        this.Entity.MarineOperationsCrewingOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.MarineOperationsCrewingOfficeId);
                }
            }
        }

        /// <summary>
        /// Another string identifier with the same no-entity and null-versus-empty behaviour.
        /// </summary>
        public string NationalityId{
            get => this.Entity?.NationalityId;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.NationalityId, value) == false){
                        this.Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.NationalityId);
                }
            }
        }

        /// <summary>
        /// Boolean criterion: the getter falls back to false when no entity is attached. Bound
        /// check boxes therefore show unchecked rather than indeterminate before the entity exists.
        /// </summary>
        public bool IsInActive{
            get => this.Entity?.IsInActive ?? false;
            set{
                if (this.Entity is not null){
                    // Bool.Equals on a value type cannot meet a null here because the setter's
                    // value is non-nullable. Toggling false to true and back to false reaches
                    // AddConditionalIsDirty twice; nothing here undoes the first call.
                    if(this.Entity.IsInActive.Equals(value) == false){
                        this.Entity.IsInActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsInActive);
                }
            }
        }

        /// <summary>
        /// Same boolean pattern as IsInActive: false without an entity, and a write only on an
        /// actual flip.
        /// </summary>
        public bool IsPreviouslyOnBoard{
            get => this.Entity?.IsPreviouslyOnBoard ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsPreviouslyOnBoard.Equals(value) == false){
                        this.Entity.IsPreviouslyOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsPreviouslyOnBoard);
                }
            }
        }

        /// <summary>
        /// String identifier with exact-content comparison, as for the other Id properties.
        /// </summary>
        public string VesselId{
            get => this.Entity?.VesselId;
            set{
                if (this.Entity is not null){
                    if(object.Equals(this.Entity.VesselId, value) == false){
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.VesselId);
                }
            }
        }

        /// <summary>
        /// Boolean flag with the false fallback. Setting it to its current value raises a
        /// notification but records no change.
        /// </summary>
        public bool IsMatchRank{
            get => this.Entity?.IsMatchRank ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsMatchRank.Equals(value) == false){
                        this.Entity.IsMatchRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsMatchRank);
                }
            }
        }

        /// <summary>
        /// Boolean flag, same read fallback and change rule as the other non-nullable bools.
        /// </summary>
        public bool IsCrewInWorkingList{
            get => this.Entity?.IsCrewInWorkingList ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsCrewInWorkingList.Equals(value) == false){
                        this.Entity.IsCrewInWorkingList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsCrewInWorkingList);
                }
            }
        }

        /// <summary>
        /// Nullable date: the getter returns null with no entity, because the null-conditional
        /// access already produces DateTime? and needs no fallback.
        /// </summary>
        public DateTime? DateOfBirth{
            get => this.Entity?.DateOfBirth;
            set{
                if (this.Entity is not null){
                    // Nullable<DateTime>.Equals treats null against null as equal and a value
                    // against null as unequal. DateTime equality compares ticks only, so the same
                    // instant stored with a different DateTimeKind is not seen as a change and is
                    // not written.
                    if(this.Entity.DateOfBirth.Equals(value) == false){
                        this.Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.DateOfBirth);
                }
            }
        }

        /// <summary>
        /// Boolean flag with the false fallback when no entity exists.
        /// </summary>
        public bool IsCrewLookup{
            get => this.Entity?.IsCrewLookup ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsCrewLookup.Equals(value) == false){
                        this.Entity.IsCrewLookup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsCrewLookup);
                }
            }
        }

        /// <summary>
        /// Nullable enum criterion: the getter returns null both with no entity and when no status
        /// is set. Equality goes through Nullable&lt;T&gt;.Equals, so null against null is
        /// unchanged and any differing member is a change.
        /// </summary>
        public CrewServiceStatus? ServiceStatus{
            get => this.Entity?.ServiceStatus;
            set{
                if (this.Entity is not null){
                    if(this.Entity.ServiceStatus.Equals(value) == false){
                        this.Entity.ServiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.ServiceStatus);
                }
            }
        }

        /// <summary>
        /// Boolean flag; read as false without an entity.
        /// </summary>
        public bool IsCrewAdvancedLookup{
            get => this.Entity?.IsCrewAdvancedLookup ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsCrewAdvancedLookup.Equals(value) == false){
                        this.Entity.IsCrewAdvancedLookup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsCrewAdvancedLookup);
                }
            }
        }

        /// <summary>
        /// Nullable date with tick-based equality, as for DateOfBirth. Nothing in this setter
        /// checks it against EndDate, so any ordering rule must be enforced elsewhere.
        /// </summary>
        public DateTime? StartDate{
            get => this.Entity?.StartDate;
            set{
                if (this.Entity is not null){
                    if(this.Entity.StartDate.Equals(value) == false){
                        this.Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.StartDate);
                }
            }
        }

        /// <summary>
        /// Nullable date compared the same way as StartDate; setting it never touches StartDate or
        /// raises a notification for it.
        /// </summary>
        public DateTime? EndDate{
            get => this.Entity?.EndDate;
            set{
                if (this.Entity is not null){
                    if(this.Entity.EndDate.Equals(value) == false){
                        this.Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.EndDate);
                }
            }
        }

        /// <summary>
        /// Boolean flag with the false fallback.
        /// </summary>
        public bool IsFetchOnboard{
            get => this.Entity?.IsFetchOnboard ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsFetchOnboard.Equals(value) == false){
                        this.Entity.IsFetchOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsFetchOnboard);
                }
            }
        }

        /// <summary>
        /// Boolean flag; each of these flags is stored independently, and setting one does not
        /// alter or notify another.
        /// </summary>
        public bool IsFetchPlanning{
            get => this.Entity?.IsFetchPlanning ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsFetchPlanning.Equals(value) == false){
                        this.Entity.IsFetchPlanning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsFetchPlanning);
                }
            }
        }

        /// <summary>
        /// Boolean flag with the false fallback.
        /// </summary>
        public bool IsFetchHistorical{
            get => this.Entity?.IsFetchHistorical ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsFetchHistorical.Equals(value) == false){
                        this.Entity.IsFetchHistorical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsFetchHistorical);
                }
            }
        }

        /// <summary>
        /// Boolean flag; this setter does not touch StartDate, EndDate or any other date property
        /// when it changes.
        /// </summary>
        public bool IsDateFilterRequired{
            get => this.Entity?.IsDateFilterRequired ?? false;
            set{
                if (this.Entity is not null){
                    if(this.Entity.IsDateFilterRequired.Equals(value) == false){
                        this.Entity.IsDateFilterRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=> this.IsDateFilterRequired);
                }
            }
        }

        /// <summary>
        /// String identifier compared by exact content, like the others.
        /// </summary>
        public string TechnicalOfficeId
        {
            get => this.Entity?.TechnicalOfficeId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.TechnicalOfficeId, value) == false)
                    {
                        this.Entity.TechnicalOfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalOfficeId);
                }
            }
        }

        /// <summary>
        /// String identifier with the usual null and empty handling.
        /// </summary>
        public string ThirdPartyAgentId 
        {
            get => this.Entity?.ThirdPartyAgentId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.ThirdPartyAgentId, value) == false)
                    {
                        this.Entity.ThirdPartyAgentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ThirdPartyAgentId);
                }
            }
        }


        /// <summary>
        /// The property shares its name with its enum type. C# resolves each use by context, so the
        /// getter's type and the entity member both bind correctly. Nullable comparison applies as
        /// for ServiceStatus.
        /// </summary>
        public CrewSearchServiceStatus? CrewSearchServiceStatus
        {
            get => this.Entity?.CrewSearchServiceStatus;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.CrewSearchServiceStatus.Equals(value) == false)
                    {
                        this.Entity.CrewSearchServiceStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewSearchServiceStatus);
                }
            }
        }


        /// <summary>
        /// Nullable date with tick-based equality; a value that differs only in Kind is treated as
        /// unchanged.
        /// </summary>
        public DateTime? AvailableFrom
        {
            get => this.Entity?.AvailableFrom;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.AvailableFrom.Equals(value) == false)
                    {
                        this.Entity.AvailableFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AvailableFrom);
                }
            }
        }

        /// <summary>
        /// Nullable date, same rules as AvailableFrom.
        /// </summary>
        public DateTime? PreferredOnboard 
        {
            get => this.Entity?.PreferredOnboard;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.PreferredOnboard.Equals(value) == false)
                    {
                        this.Entity.PreferredOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PreferredOnboard);
                }
            }
        }

        /// <summary>
        /// Free-text criterion held as a string; any edit, including whitespace, counts as a
        /// change.
        /// </summary>
        public string ContactDetail
        {
            get => this.Entity?.ContactDetail;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.ContactDetail, value) == false)
                    {
                        this.Entity.ContactDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContactDetail);
                }
            }
        }

        /// <summary>
        /// Nullable integer: null and 0 are distinct, so clearing a field that held 0 is recorded
        /// as a change. For example, stored 0 and incoming null gives Equals false, so the entity
        /// is updated.
        /// </summary>
        public int? RankExperienceRequired
         {
            get => this.Entity?.RankExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    // Nullable<int>.Equals boxes the incoming value; two nulls are equal, and
                    // equal numbers such as 3 and 3 are unchanged.
                    if (this.Entity.RankExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.RankExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankExperienceRequired);
                }
            }
        }

        /// <summary>
        /// Nullable integer with the same null-versus-zero distinction as RankExperienceRequired.
        /// </summary>
        public int? VesselExperienceRequired 
        {
            get => this.Entity?.VesselExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VesselExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.VesselExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselExperienceRequired);
                }
            }
        }

        /// <summary>
        /// Nullable integer compared like the other experience counts.
        /// </summary>
        public int? CompanyExperienceRequired 
        {
            get => this.Entity?.CompanyExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.CompanyExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.CompanyExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyExperienceRequired);
                }
            }
        }


        /// <summary>
        /// Nullable double: double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0.
        /// Writing NaN over NaN, or -0.0 over 0.0, therefore records no change and leaves the
        /// stored value as it was.
        /// </summary>
        public double? CostRequired
        {
            get => this.Entity?.CostRequired;
            set
            {
                if (this.Entity is not null)
                {
                    // Comparison is exact, with no tolerance: 0.1 + 0.2 against 0.3 counts as
                    // different and triggers a write.
                    if (this.Entity.CostRequired.Equals(value) == false)
                    {
                        this.Entity.CostRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CostRequired);
                }
            }
        }

        /// <summary>
        /// Boolean with the false fallback, despite the verb-like name; it is a stored flag, and
        /// reading it does no work.
        /// </summary>
        public bool GetSuggestedReliever
        {
            get => this.Entity?.GetSuggestedReliever ?? false;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.GetSuggestedReliever.Equals(value) == false)
                    {
                        this.Entity.GetSuggestedReliever = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GetSuggestedReliever);
                }
            }
        }

        /// <summary>
        /// String identifier with exact comparison.
        /// </summary>
        public string PlanningRestrictedStatusId
        {
            get => this.Entity?.PlanningRestrictedStatusId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.PlanningRestrictedStatusId, value) == false)
                    {
                        this.Entity.PlanningRestrictedStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlanningRestrictedStatusId);
                }
            }
        }

        /// <summary>
        /// String identifier; null, empty and whitespace are all distinct values here.
        /// </summary>
        public string VesselTypeId
        {
            get => this.Entity?.VesselTypeId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.VesselTypeId, value) == false)
                    {
                        this.Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }

        /// <summary>
        /// String identifier with the usual comparison.
        /// </summary>
        public string BerthId 
        {
            get => this.Entity?.BerthId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.BerthId, value) == false)
                    {
                        this.Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthId);
                }
            }
        }

        /// <summary>
        /// Nullable integer; null and 0 are distinct.
        /// </summary>
        public int? VesselTypeGroupExperienceRequired
        {
            get => this.Entity?.VesselTypeGroupExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VesselTypeGroupExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.VesselTypeGroupExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeGroupExperienceRequired);
                }
            }
        }

        /// <summary>
        /// String identifier with the usual comparison.
        /// </summary>
        public string VesselGroupId 
        {
            get => this.Entity?.VesselGroupId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.VesselGroupId, value) == false)
                    {
                        this.Entity.VesselGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselGroupId);
                }
            }
        }

        /// <summary>
        /// Free text passed through unchanged; no trimming or case folding happens before the
        /// comparison or the write.
        /// </summary>
        public string MainEngineSearchText
        {
            get => this.Entity?.MainEngineSearchText;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.MainEngineSearchText, value) == false)
                    {
                        this.Entity.MainEngineSearchText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MainEngineSearchText);
                }
            }
        }

        /// <summary>
        /// Three-state flag: unlike the plain bools, the getter keeps null instead of falling back
        /// to false. A bound control can show null, true and false as separate states.
        /// </summary>
        public bool? ReadyForPromotion 
        {
            get => this.Entity?.ReadyForPromotion;
            set
            {
                if (this.Entity is not null)
                {
                    // Nullable<bool>.Equals makes null to false a change, so moving between "any"
                    // and "no" triggers a write.
                    if (this.Entity.ReadyForPromotion.Equals(value) == false)
                    {
                        this.Entity.ReadyForPromotion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReadyForPromotion);
                }
            }
        }

        /// <summary>
        /// Three-state flag with the same null-preserving getter as ReadyForPromotion.
        /// </summary>
        public bool? IsOutOfPool 
        {
            get => this.Entity?.IsOutOfPool;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.IsOutOfPool.Equals(value) == false)
                    {
                        this.Entity.IsOutOfPool = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOutOfPool);
                }
            }
        }

        /// <summary>
        /// Plain boolean with the false fallback, unlike the nullable flags just above.
        /// </summary>
        public bool IsExcludeOnboard 
        {
            get => this.Entity?.IsExcludeOnboard ?? false;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.IsExcludeOnboard.Equals(value) == false)
                    {
                        this.Entity.IsExcludeOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsExcludeOnboard);
                }
            }
        }


        /// <summary>
        /// Nullable date with tick-based equality; the space in the type spelling does not change
        /// it from DateTime?.
        /// </summary>
        public DateTime ? OnboardCrewContractEndDate 
        { 
            get => this.Entity?.OnboardCrewContractEndDate;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.OnboardCrewContractEndDate.Equals(value) == false)
                    {
                        this.Entity.OnboardCrewContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OnboardCrewContractEndDate);
                }
            }
        }


        /// <summary>
        /// Nullable date compared like the other dates in this class.
        /// </summary>
        public DateTime? DocumentExpiryLimitDate 
        { 
            get => this.Entity?.DocumentExpiryLimitDate;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.DocumentExpiryLimitDate.Equals(value) == false)
                    {
                        this.Entity.DocumentExpiryLimitDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentExpiryLimitDate);
                }
            }
        }

        /// <summary>
        /// Nullable integer; null and 0 are distinct.
        /// </summary>
        public int? VesselTypeExperienceRequired
        {
            get => this.Entity?.VesselTypeExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VesselTypeExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.VesselTypeExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeExperienceRequired);
                }
            }
        }

        /// <summary>
        /// Nullable enum; the getter yields null both with no entity and when no range is set.
        /// Range values and their matching count are stored independently here, with no check
        /// between them.
        /// </summary>
        public CrewExperienceRange? VesselTypeExperienceRange 
        {
            get => this.Entity?.VesselTypeExperienceRange;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VesselTypeExperienceRange.Equals(value) == false)
                    {
                        this.Entity.VesselTypeExperienceRange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeExperienceRange);
                }
            }
        }

        /// <summary>
        /// String identifier compared by exact content.
        /// </summary>
        public string RequirementId 
        {
            get => this.Entity?.RequirementId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.RequirementId, value) == false)
                    {
                        this.Entity.RequirementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequirementId);
                }
            }
        }

        /// <summary>
        /// Boolean with the false fallback.
        /// </summary>
        public bool IsEndorsed 
        {
            get => this.Entity?.IsEndorsed ?? false;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.IsEndorsed.Equals(value) == false)
                    {
                        this.Entity.IsEndorsed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsEndorsed);
                }
            }
        }

        /// <summary>
        /// Separate from DateOfBirth: this setter writes and notifies only DOB, so the two can hold
        /// different values and bindings to one do not refresh the other.
        /// </summary>
        public DateTime? DOB 
        {
            get => this.Entity?.DOB;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.DOB.Equals(value) == false)
                    {
                        this.Entity.DOB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DOB);
                }
            }
        }

        /// <summary>
        /// Three-state flag; null is preserved by the getter rather than read as false.
        /// </summary>
        public bool? FetchOnlyCovidVaccinatedCrew 
        { 
            get => this.Entity?.FetchOnlyCovidVaccinatedCrew;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.FetchOnlyCovidVaccinatedCrew.Equals(value) == false)
                    {
                        this.Entity.FetchOnlyCovidVaccinatedCrew = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FetchOnlyCovidVaccinatedCrew);
                }
            }
        }


        /// <summary>
        /// Boolean with the false fallback.
        /// </summary>
        public bool IsClientFilterRequired 
        {
            get => this.Entity?.IsClientFilterRequired ?? false;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.IsClientFilterRequired.Equals(value) == false)
                    {
                        this.Entity.IsClientFilterRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsClientFilterRequired);
                }
            }
        }

        /// <summary>
        /// Nullable integer with the null-versus-zero distinction.
        /// </summary>
        public int? VMSExperienceRequired
        {
            get => this.Entity?.VMSExperienceRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VMSExperienceRequired.Equals(value) == false)
                    {
                        this.Entity.VMSExperienceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VMSExperienceRequired);
                }
            }
        }

        /// <summary>
        /// Nullable enum compared through Nullable&lt;T&gt;.Equals, as for
        /// VesselTypeExperienceRange.
        /// </summary>
        public CrewExperienceRange? VesGenTypeExperienceRange 
        { 
            get => this.Entity?.VesGenTypeExperienceRange;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.VesGenTypeExperienceRange.Equals(value) == false)
                    {
                        this.Entity.VesGenTypeExperienceRange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesGenTypeExperienceRange);
                }
            }
        }

        /// <summary>
        /// Nullable integer; for example, stored 5 and incoming 5 means no write, while null and 5
        /// means a write.
        /// </summary>
        public int? EngineExpRequired 
        {
            get => this.Entity?.EngineExpRequired;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.EngineExpRequired.Equals(value) == false)
                    {
                        this.Entity.EngineExpRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EngineExpRequired);
                }
            }
        }

        /// <summary>
        /// Nullable enum range, stored separately from EngineExpRequired.
        /// </summary>
        public CrewExperienceRange? EngineExperienceRange 
        { 
            get => this.Entity?.EngineExperienceRange;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.EngineExperienceRange.Equals(value) == false)
                    {
                        this.Entity.EngineExperienceRange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EngineExperienceRange);
                }
            }
        }

        /// <summary>
        /// Property named after its own enum type, resolved as for CrewSearchServiceStatus;
        /// nullable comparison applies.
        /// </summary>
        public CrewWorkingListType? CrewWorkingListType 
        { 
            get => this.Entity?.CrewWorkingListType;
            set
            {
                if (this.Entity is not null)
                {
                    if (this.Entity.CrewWorkingListType.Equals(value) == false)
                    {
                        this.Entity.CrewWorkingListType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewWorkingListType);
                }
            }
        }


        /// <summary>
        /// String identifier compared by exact content.
        /// </summary>
        public string SFCId 
        { 
            get => this.Entity?.SFCId;
            set
            {
                if (this.Entity is not null)
                {
                    if (object.Equals(this.Entity.SFCId, value) == false)
                    {
                        this.Entity.SFCId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SFCId);
                }
            }
        }

        /// <summary>
        /// Free-text string; any difference in case or whitespace is a change.
        /// </summary>
        public string Residence 
        { 
            get => this.Entity?.Residence;
            set
            {
                if (this.Entity is not null)
                {
                    // Same null-safe string comparison as the other string properties.
                    if (object.Equals(this.Entity.Residence, value) == false)
                    {
                        this.Entity.Residence = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires on every assignment while an entity is attached,
                    // including a repeat of the stored value.
                    RaisePropertyChanged(() => this.Residence);
                }
            }
        }
    }
}
