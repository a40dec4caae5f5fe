/*
 * Wraps a BudgetOptionCrewComplement entity for one crew-complement row of a budget option. Its
 * fields are exposed as change-notifying properties that write through to the entity and mark it
 * dirty only when a value actually differs. Separate selection fields for rank, nationality and
 * seniority, plus Lookup items for the search controls, hold what the user has picked; they are
 * filled from the entity at construction and their own setters never write back to it. Validation
 * combines a rank rule, three rules that can be added and removed as a group, and an optional
 * callback run after the base check passes. While SupressNotification is true, contract length
 * changes and OnSelectedRankChanged set change flags on the entity, and a service lookup can fill
 * contract length, seniority and a missing nationality from the chosen rank and nationality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetOptionCrewComplementViewModel : BaseEntityWrapper<BudgetOptionCrewComplement>
    {
        /// <summary>
        /// Optional callback set by the owner. Validate invokes it only after base validation
        /// succeeds, and Cleanup sets it to null. Being an Action, it has no say in what Validate
        /// returns.
        /// </summary>
        public Action ValidateCrewComplement;
        /// <summary>
        /// Backing field for SupressNotification. While it is true, a real contract length change
        /// sets IsModified and IsContractChanged, and OnSelectedRankChanged sets IsRankChanged.
        /// </summary>
        private bool _supressNotification;
        /// <summary>
        /// For Rank ID have instance variable because
        /// If ID value not set due to lazyloading it gets called separatly.
        /// </summary>
        private object _selectedRank;
        /// <summary>
        /// Nationality id used for the crew complement lookup. It is kept apart from
        /// Entity.NationalityId, which its setter does not touch.
        /// </summary>
        private object _selectedNationality;
        /// <summary>
        /// Item shown by the nationality search control; the nationality validation rule reads its
        /// Identifier.
        /// </summary>
        private Lookup _selectedNationalityItem;
        /// <summary>
        /// Item shown by the rank search control; the rank rule added in AddValidations reads its
        /// Identifier.
        /// </summary>
        private Lookup _selectedRankItem;
        /// <summary>
        /// Seniority selection. It starts from Entity.PayScaleYearId or a fixed default, and the
        /// lookup replaces it only when the result carries a PayScaleYearId.
        /// </summary>
        private object _selectedSenority;
        /// <summary>
        /// Raised by OnSelectedRankChanged with EventArgs.Empty; Cleanup detaches every subscriber.
        /// </summary>
        public event EventHandler RankIdChanged;

        // To Validate if any rank data is not available to avoid this validation when user did not add any rank
        private BidRequestDetailToValidateBudget _bidDetailsToValidate;

        public Action isInitialLoadedForEditBudget;

        /// <summary>
        /// Will call the request to get Contract and Senority Data
        /// </summary>
        private async void GetContractLengthSenorityData()
        {
            // No request is made unless a rank or a nationality is selected and BidId is set. In
            // that case the method returns without touching the busy state.
            if(SelectedRank != null|| SelectedNationality!=null) { 
            if (BidId != null)
            {
                    // The busy count goes up before the call. Because both handlers below swallow
                    // their exceptions, RemoveIsBusy runs on every path and the count comes back
                    // down.
                    AddIsBusy();
                    try
                    {
                        BudgetOptionCrewComplementRequest objDetails = new BudgetOptionCrewComplementRequest();
                        objDetails.BidRequestId = BidId;
                        objDetails.BudgetFromYear = BudgetFromYear;
                        // A missing selection is sent as an empty string rather than null. For
                        // example, with a rank selected and no nationality, NationalityId goes out
                        // empty and the result is expected to supply one.
                        objDetails.NationalityId = SelectedNationality == null ? "" : SelectedNationality.ToString();
                        objDetails.OptionNumber = OptionNumber;
                        objDetails.RankId = SelectedRank == null ? "" : SelectedRank.ToString();
                        objDetails.VesselSubTypeId = VesselSubTypeId;

                        // The call observes the view model's current cancellation token. If that
                        // token is cancelled, the OperationCanceledException handler swallows it
                        // and no field below is updated.
                        var crewComplementDetail = await VMService.DataService.AccountsServiceCoreAPI.GetCrewComplementDetailForRank(objDetails, GetCurrentCancellationToken());

                        // A null result leaves contract length, seniority and nationality exactly
                        // as they were.
                        if(crewComplementDetail != null)
                        {
                            // Case one is a rank chosen with no nationality: the result's
                            // nationality is adopted along with its contract length and seniority.
                            if (SelectedRank != null && SelectedNationality == null)
                            {
                                // Only the SelectedNationality selection changes here.
                                // NationalityId, Nationality and SelectedNationalityItem keep
                                // their previous values.
                                SelectedNationality = crewComplementDetail.NationalityId;
                                // A null contract length from the service becomes 0, which then
                                // fails the 1 to 12 contract length rule. Because the value goes
                                // through the property setter, a real change also runs
                                // OnContractLengthChanged.
                                ContractLength = crewComplementDetail.ContractLength.GetValueOrDefault();
                                // The ?? keeps the current seniority when the result has no pay
                                // scale year. So a selected seniority survives a lookup that
                                // returns null for it.
                                SelectedSenority = crewComplementDetail.PayScaleYearId ?? SelectedSenority;
                            }
                            else if (SelectedNationality != null)
                            { 
                            // Case two is a nationality already chosen: only contract length and
                            // seniority are refreshed. The selected nationality is kept even when
                            // the result carries a different one.
                            ContractLength = crewComplementDetail.ContractLength.GetValueOrDefault();
                            SelectedSenority = crewComplementDetail.PayScaleYearId ?? SelectedSenority;
                            }
                        }

                        
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception) { }
                    // Cancellation and service errors are swallowed so that this line still runs
                    // and balances the AddIsBusy above.
                    RemoveIsBusy();
            }

            }
        }



        /// <summary>
        /// Sets IsRankChanged only while SupressNotification is true, then notifies RankIdChanged
        /// subscribers in either case.
        /// </summary>
        private void OnSelectedRankChanged()
        {

            if (SupressNotification)
            {
                IsRankChanged = true;
            }

            // The null check skips raising when there are no subscribers, since invoking a null
            // delegate would throw.
            if (RankIdChanged != null)
            {
                RankIdChanged(this, EventArgs.Empty);
            }

        }
        /// <summary>
        /// Validate Crew Complement
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Base validation must pass before the external callback runs. The return value
            // reflects only the base result, so nothing the callback does can turn true into
            // false.
            if (base.Validate())
            {
                if(ValidateCrewComplement != null)
                {
                    ValidateCrewComplement();
                }
                
                return true;
            }

            return false;
        }

        #region Validation Set

        /// <summary>
        /// Add Validations for This ViewModel
        /// </summary>
        private void AddValidations()
        {
            // Rank is required 


            base.AddPropertyValidation(() => SelectedRankItem, () =>
            {
                // && binds tighter than ||, so this reads as no item, or an item whose Identifier
                // is null. An item with a non-null Identifier passes, even an empty string.
                if (SelectedRankItem == null || SelectedRankItem != null && SelectedRankItem.Identifier == null)
                {
                    return "Please enter rank; this field cannot be left blank.";
                }
                return null;
            });
          

        }


        /// <summary>
        /// Add Validations for This ViewModel
        /// </summary>
        public void CreateValidationRules()
        {
            ///Validation for Contract Length
            if (!base.ValidationRules.ContainsKey(GetPropertyName(() => ContractLength)))
            {
                // The ContainsKey guard above lets this method be called again without adding the
                // same key twice. For example, it can run once more after ClearValidationRules to
                // restore the rules.
                base.ValidationRules.Add(GetPropertyName(() => ContractLength), () =>
                {
                    // Convert.ToInt32 on an int returns the value unchanged. Traced through: -1
                    // gives the negative message, 0 and 13 give the range message, and 1 through
                    // 12 return null and pass.
                    if (Convert.ToInt32(ContractLength) < 0)
                    {
                        return "Contract Length cannot be negative.";
                    }
                 
                    else if(ContractLength == 0 || ContractLength>=13)
                    {
                        return "Contract length should be between 1 and 12";
                    }
                    return null;
                });
            }

            ///Validation for Senority
            if (!base.ValidationRules.ContainsKey(GetPropertyName(() => SelectedSenority)))
            {
                // This rule fails only on null. Any non-null seniority passes, including the
                // default assigned in OnInitialised.
                base.ValidationRules.Add(GetPropertyName(() => SelectedSenority), () =>
                {
                    if (SelectedSenority == null)
                    {
                        return "Senority cannot be blank.";
                    }

                    return null;
                });
            }

            ///Validation for Nationality
            if (!base.ValidationRules.ContainsKey(GetPropertyName(() => SelectedNationalityItem)))
            {
                // Same shape as the rank rule: a missing item, or an item with a null Identifier,
                // fails.
                base.ValidationRules.Add(GetPropertyName(() => SelectedNationalityItem), () =>
                {
                    if (SelectedNationalityItem == null || SelectedNationalityItem != null && SelectedNationalityItem.Identifier == null)
                    {
                        return "Nationality cannot be blank.";
                    }
                    return null;
                });
            }


        }


        /// <summary>
        /// Clear Validations for This ViewModel
        /// </summary>
        public void ClearValidationRules()
        {
            ///Clearing Validation for Contract Length
            if (base.ValidationRules.ContainsKey(GetPropertyName(() => ContractLength)))
            {
                // Only the three keys added by CreateValidationRules are removed here. The rank
                // rule registered in AddValidations is left untouched, so rank stays required
                // after clearing.
                base.ValidationRules.Remove(GetPropertyName(() => ContractLength));
            }

            ///Clearing Validation for Senority
            if (base.ValidationRules.ContainsKey(GetPropertyName(() => SelectedSenority)))
            {
                base.ValidationRules.Remove(GetPropertyName(() => SelectedSenority));
            }

            ///Clearing Validation for Nationality
            if (base.ValidationRules.ContainsKey(GetPropertyName(() => SelectedNationalityItem)))
            {
                base.ValidationRules.Remove(GetPropertyName(() => SelectedNationalityItem));
            }
        }

        #endregion
        /// <summary>
        /// For Nullification
        /// </summary>
        public override void Cleanup()
        {
            // Each handler is removed one by one before the event field is set to null, so the
            // event keeps no reference to any subscriber after Cleanup. The view model's own
            // references are dropped before base.Cleanup runs.
            if (RankIdChanged != null)
            {
                foreach (EventHandler d in RankIdChanged.GetInvocationList())
                {
                    RankIdChanged -= d;
                }
                RankIdChanged = null;
            }

            // Once this is null, a later Validate runs only the base validation.
            ValidateCrewComplement = null;

            base.Cleanup();
        }

        /// <summary>
        /// Identifier for Crew Complement
        /// </summary>
        public String CrewComplementId
        {
            // As in every entity-backed property here, the getter falls back to the type's default
            // when there is no entity, and the setter does nothing without one.
            get
            {
                return Entity != null ? Entity.CrewComplementId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change. The change notification below
                    // is raised on every set that has an entity, even when the value is equal.
                    if (!Object.Equals(Entity.CrewComplementId, value))
                    {
                        Entity.CrewComplementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewComplementId);
                }
            }
        }

        /// <summary>
        /// Vessel Type Object
        /// </summary>
        public String VesselTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselTypeId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselTypeId, value))
                    {
                        // Object.Equals compares string contents, so assigning an equal string
                        // does not mark the entity dirty.
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselTypeId);
                }
            }
        }

        /// <summary>
        /// Rank Object
        /// </summary>
        public String RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        // This is the entity's rank id. SelectedRank and SelectedRankItem are
                        // separate and are not updated by this setter.
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// RankDescription Object
        /// </summary>
        public String RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// IsOfficer Object
        /// </summary>
        public Boolean IsOfficer
        {
            get
            {
                return Entity != null ? Entity.IsOfficer : default(Boolean);
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both bools and compares their values, so setting true
                    // over true is not a change.
                    if (!Object.Equals(Entity.IsOfficer, value))
                    {
                        Entity.IsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficer);
                }
            }
        }

        /// <summary>
        /// Nationality Object
        /// </summary>
        public String NationalityId
        {
            get
            {
                return Entity != null ? Entity.NationalityId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NationalityId, value))
                    {
                        // This writes only the entity field. SelectedNationality, which the lookup
                        // reads, is set from this value just once, in OnInitialised.
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// Nationality Object
        /// </summary>
        public String Nationality
        {
            get
            {
                return Entity != null ? Entity.Nationality : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// ContractLength Object
        /// </summary>
        public int ContractLength
        {
            get
            {
                return Entity != null ? Entity.ContractLength : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLength, value))
                    {
                        // This is the only entity-backed property with a side effect.
                        // OnContractLengthChanged runs after dirty marking, and only on a real
                        // change: 6 to 6 does nothing, while 6 to 9 with SupressNotification true
                        // sets IsModified and IsContractChanged.
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                        OnContractLengthChanged();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// PayScaleYearId Object
        /// </summary>
        public String PayScaleYearId
        {
            get
            {
                return Entity != null ? Entity.PayScaleYearId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayScaleYearId, value))
                    {
                        // PayScaleYearId and SelectedSenority are independent. This setter does
                        // not update the selection, and the seniority validation rule checks only
                        // the selection.
                        Entity.PayScaleYearId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleYearId);
                }
            }
        }

        /// <summary>
        /// PayScaleYear Object
        /// </summary>
        public String PayScaleYear
        {
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayScaleYear, value))
                    {
                        Entity.PayScaleYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleYear);
                }
            }
            get
            {
                return Entity != null ? Entity.PayScaleYear : default(String);
            }
        }

        /// <summary>
        /// IsSeniorOfficer Object
        /// </summary>
        public bool IsSeniorOfficer
        {
            get
            {
                return Entity != null ? Entity.IsSeniorOfficer : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsSeniorOfficer, value))
                    {
                        Entity.IsSeniorOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeniorOfficer);
                }
            }
        }

        /// <summary>
        /// RankType Object
        /// </summary>
        public String RankType
        {
            get
            {
                return Entity != null ? Entity.RankType : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankType, value))
                    {
                        Entity.RankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankType);
                }
            }
        }

        /// <summary>
        /// RankSortOrder Object
        /// </summary>
        public long? RankSortOrder
        {
            get
            {
                return Entity != null ? Entity.RankSortOrder : default(long?);
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on long? compares values, so null over null or 5 over 5 marks
                    // nothing dirty.
                    if (!Object.Equals(Entity.RankSortOrder, value))
                    {
                        Entity.RankSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSortOrder);
                }
            }
        }

        /// <summary>
        /// RankCategorySortOrder Object
        /// </summary>
        public int? RankCategorySortOrder
        {
            get
            {
                return Entity != null ? Entity.RankCategorySortOrder : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategorySortOrder, value))
                    {
                        Entity.RankCategorySortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategorySortOrder);
                }
            }
        }

        /// <summary>
        /// BidId Object
        /// </summary>
        public String BidId
        {
            get
            {
                return Entity != null ? Entity.BidId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BidId, value))
                    {
                        // BidId gates the crew complement lookup: GetContractLengthSenorityData
                        // makes no request while it is null.
                        Entity.BidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidId);
                }
            }
        }

        /// <summary>
        /// BudgetFromYear Object
        /// </summary>
        public int BudgetFromYear
        {
            get
            {
                return Entity != null ? Entity.BudgetFromYear : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetFromYear, value))
                    {
                        // BudgetFromYear, OptionNumber and VesselSubTypeId are copied unchanged
                        // into the crew complement request alongside BidId.
                        Entity.BudgetFromYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetFromYear);
                }
            }
        }

        /// <summary>
        /// OptionNumber Object
        /// </summary>
        public String OptionNumber
        {
            get
            {
                return Entity != null ? Entity.OptionNumber : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OptionNumber, value))
                    {
                        Entity.OptionNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OptionNumber);
                }
            }
        }

        /// <summary>
        /// VesselSubTypeId Object
        /// </summary>
        public String VesselSubTypeId
        {
            get
            {
                return Entity != null ? Entity.VesselSubTypeId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselSubTypeId, value))
                    {
                        Entity.VesselSubTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselSubTypeId);
                }
            }
        }

        /// <summary>
        /// OldCrewComplementId Object
        /// </summary>
        public String OldCrewComplementId
        {
            get
            {
                return Entity != null ? Entity.OldCrewComplementId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OldCrewComplementId, value))
                    {
                        Entity.OldCrewComplementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldCrewComplementId);
                }
            }
        }

        /// <summary>
        /// ChhId Object
        /// </summary>
        public String ChhId
        {
            get
            {
                return Entity != null ? Entity.ChhId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhId);
                }
            }
        }

        /// <summary>
        /// AccId Object
        /// </summary>
        public String AccId
        {
            get
            {
                return Entity != null ? Entity.AccId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        /// <summary>
        /// SortOrder Object
        /// </summary>
        public Decimal SortOrder
        {
            get
            {
                return Entity != null ? Entity.SortOrder : default(Decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SortOrder, value))
                    {
                        // Decimal equality compares numeric value, so 1.0 and 1.00 count as equal
                        // and mark nothing dirty.
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        /// <summary>
        /// IsActive Object
        /// </summary>
        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Constructor of the View Model.
        /// </summary>
        public BudgetOptionCrewComplementViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetOptionCrewComplement(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs against the entity as it stands right after the base constructor,
            // which receives a new BudgetOptionCrewComplement.
            OnInitialised();
        }

        /// <summary>
        /// On Page Load and Initialize
        /// Called from the Constructor
        /// </summary>
        private void OnInitialised()
        {

            // Validation rules are registered first; then seniority, rank and nationality are
            // copied from the entity into the selection fields.
            AddValidations();
            //To Create Validation Rules
            CreateValidationRules();

            // A null pay scale year gets a fixed default identifier. It is written to both
            // SelectedSenority and PayScaleYearId, and the write through PayScaleYearId marks the
            // entity dirty; otherwise only the selection is copied.
            if (Entity.PayScaleYearId == null)
            {
                SelectedSenority = "VSHP00000001";
                PayScaleYearId = Convert.ToString(SelectedSenority);
            }
            else
            {
                SelectedSenority = Entity.PayScaleYearId;
            }

            // The selections take the entity's raw ids. Null ids leave the selections null, and
            // the crew complement lookup then skips its request.
            SelectedRank = Entity.RankId;
            SelectedNationality = Entity.NationalityId;

            // The flag is false after construction. Contract length changes made before the owner
            // sets it to true leave IsModified and IsContractChanged as they were.
            SupressNotification = false;

            //To set the dependencies when not created new entity
            //Eg: If reopen entity for edit
            if (Entity != null)
            {
                //To Nationality Serach control dependency
                SelectedNationalityItem = new Lookup
                {
                    Identifier = NationalityId,
                    Description = Nationality
                };

                //To Rank Serach control dependency
                SelectedRankItem = new Lookup { Identifier = RankId, Description = RankDescription };
            }

        }
        /// <summary>
        /// when Contract length have been changed we have to set the flag asin the view model for relief and Reduced Crew unit.
        /// RelifCrewPacksPage => from view model we return  if its value has been changed then from function we pass the flag as true.
        /// </summary>
        private void OnContractLengthChanged()
        {
            // The flags are only ever set here, never cleared, so once set they stay true until
            // something else resets them.
            if (SupressNotification)
            {
                IsModified = true;
                IsContractChanged = true;
            }
        }

        /// <summary>
        /// The setter stores the value and notifies, nothing more. It neither calls
        /// OnSelectedRankChanged nor writes Entity.RankId.
        /// </summary>
        public object SelectedRank
        {
            get { return _selectedRank; }
            set
            {
                _selectedRank = value;
                RaisePropertyChanged(() => SelectedRank);
            }
        }

        /// <summary>
        /// Like SelectedRank, this notifies on every assignment, even of the same value, and leaves
        /// the entity alone.
        /// </summary>
        public object SelectedNationality
        {
            get { return _selectedNationality; }
            set
            {
                _selectedNationality = value;
                RaisePropertyChanged(() => SelectedNationality);
            }
        }

        /// <summary>
        /// The nationality validation rule is keyed to this property's name, so its notification is
        /// what a binding layer pairs with that rule.
        /// </summary>
        public Lookup SelectedNationalityItem
        {
            get { return _selectedNationalityItem; }
            set
            {
                _selectedNationalityItem = value;
                RaisePropertyChanged(() => SelectedNationalityItem);
            }
        }

        /// <summary>
        /// The rank validation rule added in AddValidations reads this item; replacing it with null
        /// makes that rule fail.
        /// </summary>
        public Lookup SelectedRankItem
        {
            get { return _selectedRankItem; }
            set
            {
                _selectedRankItem = value;
                RaisePropertyChanged(() => SelectedRankItem);
            }
        }
        /// <summary>
        /// Unlike the entity-backed properties, this raises change notification on every
        /// assignment, including an equal value, and never marks anything dirty.
        /// </summary>
        public object SelectedSenority
        {
            get { return _selectedSenority; }
            set
            {
                _selectedSenority = value;
                RaisePropertyChanged(() => SelectedSenority);
            }
        }

        /// <summary>
        /// This flag lives on the view model, not the entity. It decides whether contract length
        /// changes and OnSelectedRankChanged record change flags.
        /// </summary>
        public bool SupressNotification
        {
            get { return _supressNotification; }
            set
            {
                _supressNotification = value;
                RaisePropertyChanged(() => SupressNotification);
            }
        }

        /// <summary>
        /// This flag is stored on the entity, so it travels with it. A real change also marks the
        /// entity dirty.
        /// </summary>
        public bool IsRankChanged
        {
            get { return Entity != null ? Entity.IsRankChanged : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRankChanged, value))
                    {
                        Entity.IsRankChanged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRankChanged);
                }
            }
        }

        /// <summary>
        /// This is set by OnContractLengthChanged together with IsContractChanged; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool IsModified
        {
            get { return Entity != null ? Entity.IsModified : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsModified, value))
                    {
                        Entity.IsModified = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsModified);
                }
            }
        }

        /// <summary>
        /// This is set only when contract length really changes while SupressNotification is true,
        /// and a real change marks the entity dirty.
        /// </summary>
        public bool IsContractChanged
        {
            get { return Entity != null ? Entity.IsContractChanged : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsContractChanged, value))
                    {
                        Entity.IsContractChanged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsContractChanged);
                }
            }
        }
    }
}
