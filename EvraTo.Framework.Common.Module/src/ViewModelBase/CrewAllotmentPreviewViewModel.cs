/*
 * Wraps a CrewAllotmentPreview entity for binding. Its entity-backed properties write through to
 * the entity, mark the wrapper dirty only on a real change, and raise a change notification. The
 * constructor builds an empty entity, and OnInitialised then registers the deduction priority
 * rule, sets the allotment type text, masks the account number, records the starting priority and
 * creates an empty letter list. The salary transfer letters are fetched on demand through a
 * command and a paged service call. A delete goes through the data service and, for an active
 * salary account, is followed by a checklist update. Cleanup releases the command and the letter
 * list before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAllotmentPreviewViewModel : BaseEntityWrapper<CrewAllotmentPreview>
    {


        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter reads straight from
        /// Entity, and the setter writes to Entity, marks dirty and notifies. The view model keeps
        /// no copy of these values, so the entity is the only store.
        /// </summary>
        public string AllotmentId
        { 
            get
            {
                // A null Entity reads as null rather than throwing.
                return Entity?.AllotmentId;
            }
            set
            { 
                // With no entity, an assignment is dropped without a notification, so bound
                // controls keep showing the old value.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so setting null over null is not
                    // counted as a change.
                    if (Object.Equals(Entity.AllotmentId, value) != true)
                    {
                        Entity.AllotmentId = value;
                        // Dirty marking happens only inside the change check, so assigning the
                        // same value twice marks it only once.
                        AddConditionalIsDirty(); 
                    }
                    
                    // The notification is raised even when the value did not change, as long as an
                    // entity exists.
                    RaisePropertyChanged(() => AllotmentId);
                }
            }
        }


        public string AlloteeName
        { 
            get
            {
                return Entity?.AlloteeName;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AlloteeName, value) != true)
                    {
                        Entity.AlloteeName = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AlloteeName);
                }
            }
        }


        public string BankName
        { 
            get
            {
                return Entity?.BankName;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankName, value) != true)
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        /// <summary>
        /// This value is read when the checklist request is built, where it is the single entry of
        /// the crew list.
        /// </summary>
        private string _crewId;
        /// <summary>
        /// This backs AllotmentType. It holds the display text of the Fixed or Extra type and is
        /// never written to the entity, so changing it does not mark the wrapper dirty.
        /// </summary>
        private string _allotmentType;

        public string Country
        { 
            get
            {
                return Entity?.Country;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.Country, value) != true)
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => Country);
                }
            }
        }


        public bool IsActive
        { 
            get
            {
                // A null entity reads as false here, because the `?? default(bool)` turns the
                // missing value into the bool default.
                return Entity?.IsActive ?? default(bool);
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.IsActive, value) != true)
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// This keeps its default of false until IsFixedAllotment changes through its setter,
        /// because OnInitialised does not set it.
        /// </summary>
        private bool _isDeductionPriorityReadOnly;

        public string Description
        { 
            get
            {
                return Entity?.Description;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.Description, value) != true)
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => Description);
                }
            }
        }


        public bool IsFixedAllotment
        { 
            get
            {
                // As with IsActive, a missing entity reads as false, so OnInitialised takes the
                // Extra branch when no data is present.
                return Entity?.IsFixedAllotment ?? default(bool);
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.IsFixedAllotment, value) != true)
                    {
                        Entity.IsFixedAllotment = value;
                        AddConditionalIsDirty();
                        // This is called after the entity has been updated, so
                        // OnIsFixedAllotmentChanged reads the new value. The read-only
                        // notification is therefore raised before the IsFixedAllotment
                        // notification.
                        OnIsFixedAllotmentChanged();
                    }
                    
                    RaisePropertyChanged(() => IsFixedAllotment);
                }
            }
        }

        /// <summary>
        /// This is filled once by OnInitialised from DeductionPriority. It is null when the
        /// priority was null at that moment.
        /// </summary>
        private int? _oldDeductionPriority = null;
        private bool _isMaxDeductionPriority;
        /// <summary>
        /// This backs SalaryTransferLetterList. OnInitialised creates it empty,
        /// ShowSalaryTransferLetter fills it, and Cleanup sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel> _salaryTransferLetterList;

        /// <summary>
        /// This is a three-state flag. UpdateChecklistConfirmationDetailsAsync acts only on true,
        /// so both null and false skip the checklist.
        /// </summary>
        public bool? IsSalaryAccount
        { 
            get
            {
                return Entity?.IsSalaryAccount;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.IsSalaryAccount, value) != true)
                    {
                        Entity.IsSalaryAccount = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => IsSalaryAccount);
                }
            }
        }


        /// <summary>
        /// The rule registered in CreateValidations checks this value. For a fixed allotment,
        /// setting it to 0 produces the "cannot be 0" message, while setting it to 2 passes.
        /// </summary>
        public int? DeductionPriority
        { 
            get
            {
                return Entity?.DeductionPriority;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.DeductionPriority, value) != true)
                    {
                        Entity.DeductionPriority = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => DeductionPriority);
                }
            }
        }


        /// <summary>
        /// Because the values are boxed and then compared with Object.Equals, float.Equals decides
        /// the comparison, and under it two NaN values count as equal.
        /// </summary>
        public float? Amount
        { 
            get
            {
                return Entity?.Amount;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.Amount, value) != true)
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => Amount);
                }
            }
        }


        /// <summary>
        /// After initialisation this holds the masked text, for example "XXXXX6789", and the entity
        /// holds it too, since OnInitialised writes through this setter.
        /// </summary>
        public string AccountNumber
        { 
            get
            {
                return Entity?.AccountNumber;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AccountNumber, value) != true)
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }


        public string BankShortCode
        { 
            get
            {
                return Entity?.BankShortCode;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankShortCode, value) != true)
                    {
                        Entity.BankShortCode = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankShortCode);
                }
            }
        }


        public string BankBranch
        { 
            get
            {
                return Entity?.BankBranch;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankBranch, value) != true)
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankBranch);
                }
            }
        }


        public string BankPostalCode
        { 
            get
            {
                return Entity?.BankPostalCode;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankPostalCode, value) != true)
                    {
                        Entity.BankPostalCode = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankPostalCode);
                }
            }
        }


        public string BankAddress
        { 
            get
            {
                return Entity?.BankAddress;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankAddress, value) != true)
                    {
                        Entity.BankAddress = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankAddress);
                }
            }
        }


        /// <summary>
        /// Nullable DateTime equality compares ticks only. Two values with the same instant but a
        /// different Kind therefore count as unchanged.
        /// </summary>
        public DateTime? UpdatedOn
        { 
            get
            {
                return Entity?.UpdatedOn;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.UpdatedOn, value) != true)
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }


        public string UpdatedBy
        { 
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.UpdatedBy, value) != true)
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }


        public int? NoOfAttachments
        { 
            get
            {
                return Entity?.NoOfAttachments;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.NoOfAttachments, value) != true)
                    {
                        Entity.NoOfAttachments = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => NoOfAttachments);
                }
            }
        }


        public bool IsLocked
        { 
            get
            {
                return Entity?.IsLocked ?? default(bool);
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.IsLocked, value) != true)
                    {
                        Entity.IsLocked = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => IsLocked);
                }
            }
        }


        /// <summary>
        /// The status code and its description are separate entity fields. Setting one does not
        /// update the other.
        /// </summary>
        public int? AllotmentStatus
        { 
            get
            {
                return Entity?.AllotmentStatus;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AllotmentStatus, value) != true)
                    {
                        Entity.AllotmentStatus = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AllotmentStatus);
                }
            }
        }


        public string AllotmentStatusDesc
        { 
            get
            {
                return Entity?.AllotmentStatusDesc;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AllotmentStatusDesc, value) != true)
                    {
                        Entity.AllotmentStatusDesc = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AllotmentStatusDesc);
                }
            }
        }


        /// <summary>
        /// As with the status, RejectionReasonDesc is not derived from this code, and each must be
        /// set on its own.
        /// </summary>
        public int? RejectionReason
        { 
            get
            {
                return Entity?.RejectionReason;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.RejectionReason, value) != true)
                    {
                        Entity.RejectionReason = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => RejectionReason);
                }
            }
        }


        public string RejectionReasonDesc
        { 
            get
            {
                return Entity?.RejectionReasonDesc;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.RejectionReasonDesc, value) != true)
                    {
                        Entity.RejectionReasonDesc = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => RejectionReasonDesc);
                }
            }
        }


        public bool? IsExpenseAccount
        { 
            get
            {
                return Entity?.IsExpenseAccount;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.IsExpenseAccount, value) != true)
                    {
                        Entity.IsExpenseAccount = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => IsExpenseAccount);
                }
            }
        }


        public string ApprovedBy
        { 
            get
            {
                return Entity?.ApprovedBy;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.ApprovedBy, value) != true)
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }


        public DateTime? ApprovedOn
        { 
            get
            {
                return Entity?.ApprovedOn;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.ApprovedOn, value) != true)
                    {
                        Entity.ApprovedOn = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }


        public string AmountApprovedBy
        { 
            get
            {
                return Entity?.AmountApprovedBy;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AmountApprovedBy, value) != true)
                    {
                        Entity.AmountApprovedBy = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AmountApprovedBy);
                }
            }
        }


        public DateTime? AmountApprovedOn
        { 
            get
            {
                return Entity?.AmountApprovedOn;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AmountApprovedOn, value) != true)
                    {
                        Entity.AmountApprovedOn = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AmountApprovedOn);
                }
            }
        }


        public string AmountCurrency
        { 
            get
            {
                return Entity?.AmountCurrency;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AmountCurrency, value) != true)
                    {
                        Entity.AmountCurrency = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AmountCurrency);
                }
            }
        }


        /// <summary>
        /// The wrapped entity is created empty here. OnInitialised therefore runs against default
        /// values: IsFixedAllotment is false, AccountNumber and DeductionPriority are null. Any
        /// entity data loaded later does not pass through this setup again; the deduction
        /// priority rule, registered either way, still checks it.
        /// </summary>
        public CrewAllotmentPreviewViewModel(INavigationContext context, bool isStartMarkingDirty = false)
            : base(new CrewAllotmentPreview(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor, so Entity is already the new empty
            // CrewAllotmentPreview and the property reads do not return null.
            OnInitialised();
        }

        #region Methods
        /// <summary>
        /// The order matters here. The validation and the allotment type are set before the old
        /// priority is captured, and the letter list is created last, so that
        /// ShowSalaryTransferLetter finds an empty list and loads it.
        /// </summary>
        private void OnInitialised()
        {
            // The deduction priority rule is registered for every allotment; it checks only while
            // the allotment is fixed, so one made fixed later through the setter is checked too.
            CreateValidations();
            // On an entity created empty this flag is false, so at construction the Extra branch
            // is taken.
            if (IsFixedAllotment)
            {
                // AllotmentType receives the enum's description text, not the enum value itself.
                AllotmentType = EnumsHelper.GetDescription(BankAllotmentType.Fixed);
            }
            else
            {
                AllotmentType = EnumsHelper.GetDescription(BankAllotmentType.Extra);
            }

            // Only accounts longer than 4 characters are masked. For "123456789" the result is
            // "XXXXX6789". A value of 4 characters or fewer is shown unchanged.
            if (!string.IsNullOrWhiteSpace(AccountNumber) && AccountNumber.Length > 4)
            {
                // The substring starts at Length − 4 and takes four characters. For "123456789"
                // that is Substring(5, 4) = "6789", which leaves 9 − 4 = 5 characters to be
                // replaced by 'X'.
                var maskedAccNumber = AccountNumber.Substring(AccountNumber.Length - 4, 4);
                // The masked text is written back through the setter, which replaces the entity's
                // account number and can mark the wrapper dirty.
                AccountNumber = new string('X', AccountNumber.Length - maskedAccNumber.Length) + maskedAccNumber;
            }

            // The starting priority is kept so that later edits can be compared against it.
            OldDeductionPriority = DeductionPriority;

            // Assigning through the property raises its notification. Because Any() is false on
            // the new list, the first ShowSalaryTransferLetter call will fetch.
            SalaryTransferLetterList = new SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel>();
        }

        /// <summary>
        /// This runs from the IsFixedAllotment setter only on a real change. Only fixed allotments
        /// may edit the deduction priority; extra ones get it as read-only.
        /// </summary>
        private void OnIsFixedAllotmentChanged()
        {
            // An allotment that is fixed gets an editable priority, and this matches the
            // validation rule, which checks the priority only while the allotment is fixed.
            if (IsFixedAllotment)
            {
                IsDeductionPriorityReadOnly = false;
            }
            else
            {
                IsDeductionPriorityReadOnly = true;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// This is the backing field for the lazily created command. It is null until first access
        /// and again after Cleanup.
        /// </summary>
        private RelayCommand _showSalaryTransferLetterCommand;
        /// <summary>
        /// The command is created lazily on first access. Cleanup clears the field, so the next
        /// access builds a new command.
        /// </summary>
        public RelayCommand ShowSalaryTransferLetterCommand => _showSalaryTransferLetterCommand ?? (_showSalaryTransferLetterCommand = new RelayCommand(async () => await ShowSalaryTransferLetter()));
        #endregion

        #region Functions

        /// <summary>
        /// The entity is deleted through the data service using its AllotmentId. The checklist is
        /// updated only after a successful delete. A null entity or a failed delete returns null
        /// rather than a response.
        /// </summary>
        protected override async Task<UpdateResponse<CrewAllotmentPreview>> ExecuteDelete(CrewAllotmentPreview entity, CancellationToken token)
        {
            if (entity != null)
            {
                // The service returns a bool, and the wrapper's cancellation token is passed
                // through to it. Only true leads to the checklist update.
                var result = await VMService.DataService.CrewingDataserviceAPI.DeleteCrewBankAllotment(entity.AllotmentId, token);
                if (result)
                {
                    // The checklist update is awaited before the response is returned, so any
                    // error alert appears while the delete is still in progress.
                    await UpdateChecklistConfirmationDetailsAsync(token);
                    // The response carries the wrapper's current Entity, not the argument that was
                    // passed in.
                    return new UpdateResponse<CrewAllotmentPreview> { Result = Entity };
                }
            }
            // Callers receive null both for a null entity and for a delete the service reports as
            // failed, so they cannot tell these cases apart.
            return null;
        }
        #endregion

        #region Validations
        /// <summary>
        /// This is called once from OnInitialised. The lambda reads IsFixedAllotment and
        /// DeductionPriority each time it runs, so it sees current values rather than the ones
        /// present at registration.
        /// </summary>
        private void CreateValidations()
        {
            // This rule applies only while the allotment is fixed. For extra allotments the empty
            // string means the value is valid. Null, zero and negative values each get their own
            // message.
            AddPropertyValidation(() => DeductionPriority, () =>
            {
                // An empty string means valid. Each failing branch returns its message directly
                // instead of continuing.
                string result = string.Empty;

                if (IsFixedAllotment)
                {
                    // The null check must come first. With int?, both null == 0 and null < 0 are
                    // false, so without this check a null priority would slip past the later
                    // checks as valid.
                    if (DeductionPriority == null)
                    {
                        return result = "Deduction priority cannot be empty.";
                    }
                    if (DeductionPriority == 0)
                    {
                        return result = "Deduction priority cannot be 0.";
                    }
                    // For example, −3 returns "Enter valid deduction priority.", while 1 or any
                    // larger value passes, since no upper bound is checked.
                    if (DeductionPriority < 0)
                    {
                        return result = "Enter valid deduction priority.";
                    }
                }

                return result;
            });
        }
        #endregion

        #region Functions
        /// <summary>
        /// This is bound through ShowSalaryTransferLetterCommand. After Cleanup,
        /// SalaryTransferLetterList is null and the null check skips the fetch.
        /// </summary>
        private async Task ShowSalaryTransferLetter()
        {
            // Letters are fetched only once, while the list is empty. Later clicks reuse what was
            // loaded. If the fetch returns nothing, the list stays empty, so the next click tries
            // again.
            if (SalaryTransferLetterList != null && !SalaryTransferLetterList.Any())
            {
                // The request filters by this allotment's AllotmentId, read from the entity at the
                // time of the click.
                var response = await GetSalaryTransferLettersAsync(new SalaryTransferLatterRequest
                {
                    CrewAllotmentId = AllotmentId
                });

                // The response is null when the fetch was cancelled. In that case nothing is added
                // and the list stays empty.
                if (response != null)
                {
                    // Each letter is wrapped in a view model that shares this screen's navigation
                    // context.
                    SalaryTransferLetterList.AddRange(response.Select(x => new CrewSalaryTransferLetterDetailViewModel(x, NavigationContext)));
                }
                // The command states are refreshed after each fetch attempt, whether or not any
                // letters arrived. A click on an already filled list skips this step.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// All pages are collected in requests of 500 records each. A cancellation is swallowed and
        /// yields null, which the caller treats as no letters. The busy count is always released in
        /// finally.
        /// </summary>
        private async Task<List<CrewSalaryTransferLetterDetail>> GetSalaryTransferLettersAsync(SalaryTransferLatterRequest searchRequest)
        {
            // The busy count is raised before the try, so the finally block always releases the
            // same count it raised.
            AddIsBusy();

            List<CrewSalaryTransferLetterDetail> response = null;

            try
            {
                // The helper calls the func once per page, and each page request combines the page
                // information with the same search request. Every page takes
                // GetCurrentCancellationToken at the moment it is requested rather than a token
                // passed in.
                response = await SharedFunctions.GetTotalItemsByPagedServiceAsync<CrewSalaryTransferLetterDetail>(
                    pageRecord: 500,
                    func: async (pageRequest) => await VMService.DataService.CrewingDataserviceAPI.GetSalaryTransferLetters(new CorePagedRequest<SalaryTransferLatterRequest>(pageRequest, searchRequest), GetCurrentCancellationToken()));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Exceptions other than cancellation are not caught here. They leave the method after
            // RemoveIsBusy and reach the caller.
            return response;
        }

        /// <summary>
        /// This is called only from ExecuteDelete after a successful delete, using the same
        /// cancellation token.
        /// </summary>
        private async Task UpdateChecklistConfirmationDetailsAsync(CancellationToken token)
        {
            // The checklist is touched only for an active salary account. IsSalaryAccount is
            // nullable, so null counts as not a salary account.
            if (IsActive && IsSalaryAccount == true)
            {
                // The crew list holds _crewId, which is not assigned in the code shown here, so it
                // may be null.
                var request = new UpdateChecklistItemDetail
                {
                    SubTypeId = EnumMetadataExtensions.GetCachedKey(SubTypeCode.SalaryAccount),
                    SourceId = AllotmentId,
                    CrewIds = new List<string> { _crewId }
                };

                // The result starts as true, so a cancelled call does not show the failure alert.
                // Only an explicit false from the service does.
                bool response = true;
                // The busy count is raised only when a request is actually sent, meaning for an
                // active salary account.
                AddIsBusy();

                try
                {
                    // An exception other than cancellation propagates from here to ExecuteDelete.
                    // The alert below is then skipped, and no delete response is returned.
                    response = await VMService.DataService.CrewingDataserviceAPI.UpdateChecklistConfirmationDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // This is reached after a normal return or a cancellation. Only a normal return of
                // false shows the error.
                if (!response)
                {
                    // The alert reports that the checklist update failed. The delete has already
                    // succeeded at this point and is not undone.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Update checklist confirmation failed.");
                }
            }
        }
        #endregion

        /// <summary>
        /// The command and the letter list are released before the base cleanup. The list's own
        /// Cleanup runs first so its items are released too.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field lets the garbage collector release the command and its closure
            // over this view model. The command property would build a new one if it were read
            // again.
            _showSalaryTransferLetterCommand = null;

            // The field is used directly instead of the property, so no change notification is
            // raised while the view model is being torn down.
            if (_salaryTransferLetterList != null)
            {
                // The list's own Cleanup releases its items before the reference is dropped.
                _salaryTransferLetterList.Cleanup();
                _salaryTransferLetterList = null;
            }

            // The base cleanup runs last, after this class has released its own resources.
            base.Cleanup();
        }

        /// <summary>
        /// This is display text only. Unlike the entity-backed properties, its setter has no
        /// equality check and no dirty marking, so it notifies on every assignment.
        /// </summary>
        public string AllotmentType
        {
            get { return _allotmentType; }
            set
            {
                _allotmentType = value;
                RaisePropertyChanged(() => AllotmentType);
            }
        }

        /// <summary>
        /// Bound controls use this to lock the priority field. Assigning it always raises a
        /// notification, even if the value is the same.
        /// </summary>
        public bool IsDeductionPriorityReadOnly
        {
            get { return _isDeductionPriorityReadOnly; }
            set
            {
                _isDeductionPriorityReadOnly = value;
                RaisePropertyChanged(() => IsDeductionPriorityReadOnly);
            }
        }

        /// <summary>
        /// This holds the priority captured at initialisation for later comparison. Assigning it
        /// notifies but never marks the wrapper dirty.
        /// </summary>
        public int? OldDeductionPriority
        {
            get { return _oldDeductionPriority; }
            set
            {
                _oldDeductionPriority = value;
                RaisePropertyChanged(() => OldDeductionPriority);
            }
        }

        /// <summary>
        /// Assigning a new collection replaces the reference and raises a notification. The
        /// previous collection's Cleanup is not called from this setter.
        /// </summary>
        public SpecialisedObservableCollection<CrewSalaryTransferLetterDetailViewModel> SalaryTransferLetterList
        {
            get { return _salaryTransferLetterList; }
            set
            {
                _salaryTransferLetterList = value;
                RaisePropertyChanged(() => SalaryTransferLetterList);
            }
        }
    }
}
