/*
 * Wraps one seafarer recovery detail record for data binding and editing. Each data property
 * forwards to the wrapped Entity, marks the wrapper dirty only when a value really changes, and
 * raises change notification. A few read-only properties derive display values and visibility
 * flags from the entity's raw codes. The constructor that takes a text argument builds a default
 * upper-case Text for unconsumed rows and adds a rule that Text must not be blank.
 * ShowAuxDetailCommand loads the auxiliary lookups for a recovery id asynchronously and shows a
 * busy indicator, and Cleanup releases the loaded list and the cached command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Every forwarding property below follows one pattern. The getter returns null when Entity is
    /// null. The setter does nothing at all without an Entity, not even a notification. With an
    /// Entity, it marks dirty only when object.Equals reports a difference, but it raises
    /// PropertyChanged even when the value is unchanged.
    /// </summary>
    public class SeafarerRecoveriesDetailWrapperViewModel : BaseEntityWrapper<SeafarerRecoveryDetailsForConsumeResponse>
    {
        #region Fields

        /// <summary>
        /// Backing store for AuxiliaryList; it stays null until ShowAuxDetails assigns a loaded
        /// list, and Cleanup sets it back to null.
        /// </summary>
        private List<Lookup> _auxiliaryList;

        #endregion

        #region Properties

        /// <summary>
        /// Property for SeafarerRecoveryId
        /// </summary>
        public String SeafarerRecoveryId
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerRecoveryId; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so assigning null over null, or
                    // "A" over "A", counts as no change.
                    if (!object.Equals(Entity.SeafarerRecoveryId, value))
                    {
                        Entity.SeafarerRecoveryId = value;
                        // Dirty marking happens only inside the change branch, so assigning the
                        // current value again leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }

                    // Raised outside the change check, so bound controls re-read the value after
                    // every assignment, including one that changes nothing.
                    RaisePropertyChanged(() => this.SeafarerRecoveryId);
                }
            }
        }

        /// <summary>
        /// Property for Status
        /// </summary>
        public String Status
        {
            get
            {

                if (Entity != null)
                { return Entity.Status; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Property for RecoveryType
        /// </summary>
        public String RecoveryType
        {
            get
            {

                if (Entity != null)
                { return Entity.RecoveryType; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecoveryType, value))
                    {
                        Entity.RecoveryType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RecoveryType);
                }
            }
        }

        /// <summary>
        /// Property for CompanyName
        /// </summary>
        public String CompanyName
        {
            get
            {

                if (Entity != null)
                { return Entity.CompanyName; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerFirstName
        /// </summary>
        public String SeafarerFirstName
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerFirstName; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerFirstName, value))
                    {
                        Entity.SeafarerFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerFirstName);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerLastName
        /// </summary>
        public String SeafarerLastName
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerLastName; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerLastName, value))
                    {
                        Entity.SeafarerLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerLastName);
                }
            }
        }

        /// <summary>
        /// Property for PcnNumber
        /// </summary>
        public String PcnNumber
        {
            get
            {

                if (Entity != null)
                { return Entity.PcnNumber; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PcnNumber, value))
                    {
                        Entity.PcnNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PcnNumber);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerAccount
        /// </summary>
        public String SeafarerAccount
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerAccount; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerAccount, value))
                    {
                        Entity.SeafarerAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerAccount);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerAccountDesc
        /// </summary>
        public String SeafarerAccountDesc
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerAccountDesc; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerAccountDesc, value))
                    {
                        Entity.SeafarerAccountDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerAccountDesc);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerAction
        /// </summary>
        public String SeafarerAction
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerAction; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerAction, value))
                    {
                        Entity.SeafarerAction = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerAction);
                }
            }
        }

        /// <summary>
        /// Property for SeafarerActionDesc
        /// </summary>
        public String SeafarerActionDesc
        {
            get
            {

                if (Entity != null)
                { return Entity.SeafarerActionDesc; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeafarerActionDesc, value))
                    {
                        Entity.SeafarerActionDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SeafarerActionDesc);
                }
            }
        }

        /// <summary>
        /// Property for AuxCount
        /// </summary>
        public Int32? AuxCount
        {
            get
            {

                if (Entity != null)
                { return Entity.AuxCount; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    // For Int32? both sides are boxed before the comparison, so an old 3 and a new
                    // 3 compare equal and null against 0 compares unequal.
                    if (!object.Equals(Entity.AuxCount, value))
                    {
                        Entity.AuxCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AuxCount);
                }
            }
        }

        /// <summary>
        /// Property for Amount
        /// </summary>
        public decimal? Amount
        {
            get
            {

                if (Entity != null)
                { return Entity.Amount; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    // decimal equality compares numeric value, not scale, so assigning 1.00 over a
                    // stored 1.0 is treated as unchanged and the entity keeps 1.0.
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        /// <summary>
        /// Property for ServiceTypeDesc
        /// </summary>
        public String ServiceTypeDesc
        {
            get
            {

                if (Entity != null)
                { return Entity.ServiceTypeDesc; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceTypeDesc, value))
                    {
                        Entity.ServiceTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceTypeDesc);
                }
            }
        }

        /// <summary>
        /// Property for CrewTypeDesc
        /// </summary>
        public String CrewTypeDesc
        {
            get
            {

                if (Entity != null)
                { return Entity.CrewTypeDesc; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewTypeDesc, value))
                    {
                        Entity.CrewTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewTypeDesc);
                }
            }
        }

        /// <summary>
        /// Property for IsIntercompany
        /// </summary>
        public Boolean? IsIntercompany
        {
            get
            {

                if (Entity != null)
                { return Entity.IsIntercompany; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    // null and false are different values here, so setting false over null marks
                    // the wrapper dirty.
                    if (!object.Equals(Entity.IsIntercompany, value))
                    {
                        Entity.IsIntercompany = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsIntercompany);
                }
            }
        }

        /// <summary>
        /// Property for IndId
        /// </summary>
        public String IndId
        {
            get
            {

                if (Entity != null)
                { return Entity.IndId; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IndId);
                }
            }
        }

        /// <summary>
        /// Property for Text
        /// </summary>
        public String Text
        {
            get
            {

                if (Entity != null)
                { return Entity.Text; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Text);
                }
            }
        }

        /// <summary>
        /// Property for IsConsumed
        /// </summary>
        public Boolean? IsConsumed
        {
            get
            {

                if (Entity != null)
                { return Entity.IsConsumed; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsConsumed, value))
                    {
                        Entity.IsConsumed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsConsumed);
                }
            }
        }

        /// <summary>
        /// Property for IsUseInAutoConsume
        /// </summary>
        public Boolean? IsUseInAutoConsume
        {
            get
            {

                if (Entity != null)
                { return Entity.IsUseInAutoConsume; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUseInAutoConsume, value))
                    {
                        Entity.IsUseInAutoConsume = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsUseInAutoConsume);
                }
            }
        }

        /// <summary>
        /// Property for Currency
        /// </summary>
        public String Currency
        {
            get
            {

                if (Entity != null)
                { return Entity.Currency; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Property for StatusDescription
        /// </summary>
        public String StatusDescription
        {
            get
            {

                if (Entity != null)
                { return Entity.StatusDescription; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// MvvmLight Set compares the List by reference, so only assigning a different list
        /// instance raises the notification; changing items inside the same list does not.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set { Set(() => AuxiliaryList, ref _auxiliaryList, value); }
        }

        /// <summary>
        /// Gives three states from Status. "OB" yields false, a null or whitespace status yields
        /// null, and any other value yields true. The comparison is exact and case-sensitive, so
        /// "ob" yields true.
        /// </summary>
        public bool? StatusVisibility
        {
            get
            {
                if (Status == "OB")
                {
                    return false;
                }
                else if (string.IsNullOrWhiteSpace(Status))
                {
                    return null;
                }
                else
                {
                    return true;
                }
            }
        }

        public string CompanyRecoveryType
        {
            get
            {
                // Tests RecoveryType against the RechargeRecoveryType metadata TypeCode of
                // Manning, then Agent, then ShipManager. The first match returns that enum
                // member's name, looked up from its key value, and no match returns null. It reads
                // Entity directly, so it expects Entity to be set.
                if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Manning).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Manning));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.Agent).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.Agent));
                }
                else if (EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.ShipManager).TypeCode == Entity.RecoveryType)
                {
                    return EnumsHelper.GetEnumNameFromKeyValue(typeof(CompanyTypeEnum), EnumsHelper.GetKeyValue(CompanyTypeEnum.ShipManager));
                }
                else
                {
                    return null;
                }
            }
        }

        public bool RecoveryVisibility
        {
            get
            {
                // Compares SeafarerAction with the key value of the Recover action, so a null or
                // any other action gives false.
                if (EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Recover) == SeafarerAction)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string IntercompanyFilter
        {
            get
            {
                // Only an explicit true gives "Yes"; both null and false give "No", so the filter
                // text has two values while IsIntercompany has three.
                if (Entity.IsIntercompany == true)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        /// <summary>
        /// Same forwarding pattern as the properties above. The text-taking constructor also reads
        /// it to build the default Text.
        /// </summary>
        public string CrewRankShortCode
        {
            get
            {
                if (Entity != null)
                { return Entity.CrewRankShortCode; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRankShortCode, value))
                    {
                        Entity.CrewRankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewRankShortCode);
                }
            }
        }

        /// <summary>
        /// Property for ProcessingStatus
        /// </summary>
        public Int32? ProcessingStatus
        {
            get
            {

                if (Entity != null)
                { return Entity.ProcessingStatus; }
                else
                { return null; }
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcessingStatus, value))
                    {
                        Entity.ProcessingStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ProcessingStatus);
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand<string> _showAuxDetailCommand;

        public RelayCommand<string> ShowAuxDetailCommand
        {
            get
            {
                // Created on first access and then reused. Cleanup clears the cache, so a later
                // access builds a new command. The command parameter becomes the recovery id
                // passed to ShowAuxDetails.
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<string>(ShowAuxDetails));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains with isStartMarkingDirty false, then builds the default Text, then calls
        /// SetStartMarkDirty and adds validation. This is the only constructor that registers the
        /// Text rule. The text argument is not read in this body.
        /// </summary>
        public SeafarerRecoveriesDetailWrapperViewModel(SeafarerRecoveryDetailsForConsumeResponse entity, INavigationContext context, string text)
            : this(entity, context, false)
        {
            // Default text is built only for rows that are not consumed (IsConsumed null or false)
            // and have blank Text. Consumed rows and rows with existing text keep what they have.
            if ((IsConsumed == null || IsConsumed == false) && string.IsNullOrWhiteSpace(Text))
            {
                // Text is reset to empty first, because a whitespace-only Text also passes the
                // check above. Each += then reads Text through the getter and writes it back
                // through the setter.
                Text = string.Empty;
                // Blank parts are skipped, and each non-blank part except the first name adds ",
                // ". For example, ServiceTypeDesc "Travel", rank "AB", no last name and first name
                // "Ann" give "Travel, AB, Ann". A blank first name leaves the text ending in ", ".
                Text += !string.IsNullOrWhiteSpace(ServiceTypeDesc) ? ServiceTypeDesc + ", " : "";
                Text += !string.IsNullOrWhiteSpace(CrewRankShortCode) ? CrewRankShortCode + ", " : "";
                Text += !string.IsNullOrWhiteSpace(SeafarerLastName) ? SeafarerLastName + ", " : "";
                Text += !string.IsNullOrWhiteSpace(SeafarerFirstName) ? SeafarerFirstName : "";
                // ToUpper uses the current culture, so the example above becomes "TRAVEL, AB,
                // ANN".
                Text = Text.ToUpper();
            }
            // Runs after the default Text has been written and before the validation rule is
            // registered.
            SetStartMarkDirty();
            AddValidationRules();
        }

        /// <summary>
        /// Entity-based constructor without default text or validation; it passes true for start
        /// marking dirty.
        /// </summary>
        public SeafarerRecoveriesDetailWrapperViewModel(SeafarerRecoveryDetailsForConsumeResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Every entity-taking constructor ends here. It passes the given entity to the base with
        /// false as the third argument, while the constructor that builds a new entity passes true.
        /// </summary>
        public SeafarerRecoveriesDetailWrapperViewModel(SeafarerRecoveryDetailsForConsumeResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public SeafarerRecoveriesDetailWrapperViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Supplies a new, empty response object as the entity, so the forwarding properties work
        /// from the start and return the new object's values.
        /// </summary>
        public SeafarerRecoveriesDetailWrapperViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SeafarerRecoveryDetailsForConsumeResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes no entity or navigation context to the base.
        /// </summary>
        public SeafarerRecoveriesDetailWrapperViewModel()
            : base()
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Invoked by ShowAuxDetailCommand. The current token is released before a new one is
        /// created, so each load runs with its own token. A cancelled load is swallowed, and the
        /// busy count is always given back in finally. Other exceptions are not caught in this
        /// method.
        /// </summary>
        private async void ShowAuxDetails(string seafarerRecoveryId)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // Paired with RemoveIsBusy in finally, so the busy count returns to its earlier value
            // however the await ends.
            AddIsBusy();

            try
            {
                // Load up the Auxiliaries for this SSR
                AuxiliaryList = await VMService.DataService.SSFinanceAPI.GetSeafarerRecoveryAuxDetailsByFcrId(seafarerRecoveryId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void AddValidationRules()
        {
            // The rule returns a message when Text is null, empty or whitespace, and null when the
            // value is valid.
            AddPropertyValidation(() => Text, () =>
            {
                return string.IsNullOrWhiteSpace(Text) ? "Text is missing." : null;
            });
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clearing the list empties it for any other holder of the same reference, such as a bound
        /// control, before the field is dropped. The cached command is discarded, and base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            _showAuxDetailCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
