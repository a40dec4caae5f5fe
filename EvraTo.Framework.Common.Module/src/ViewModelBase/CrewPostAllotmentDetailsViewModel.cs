/*
 * Wraps one CrewPostAllotmentDetails entity as a bindable row for crew allotment and fund request
 * screens. Nearly every property passes through to the entity: reads come straight from it, and
 * real changes are written back and the wrapper is marked dirty through the base class. A few
 * values live only in private fields instead. OnInitialised computes a pay-centre key, a display
 * name and two flags once, at construction, and the owner must call SetGroupingTemplates to build
 * the two grouping view models. Editing TransactionValue invokes the AmountChanged callback with
 * the pay-centre key.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPostAllotmentDetailsViewModel : BaseEntityWrapper<CrewPostAllotmentDetails>
    {
        #region Attributes
        /// <summary>
        /// The backing fields for the derived and grouping values are set in OnInitialised and
        /// SetGroupingTemplates, not from entity setters. They can fall out of step with the
        /// entity.
        /// </summary>
        private string _crewPayCenter;
        /// <summary>
        /// Holds the "Last, First Middle" string built in OnInitialised. CrewName writes only here
        /// and never into the entity, so this text is not part of the saved row.
        /// </summary>
        private string _crewName;
        /// <summary>
        /// Holds whether FundRequestStatusId matched the FundRequested key when OnInitialised ran.
        /// It is not recomputed when the status id changes later.
        /// </summary>
        private bool _isFundRequested;
        /// <summary>
        /// Holds the payment-card rule result computed in OnInitialised from AllotmenType, CalId
        /// and CpcId. It is exposed through IsTypePaymentCard.
        /// </summary>
        private bool _isTypePaymentCard;
        private FundRequestGroupViewModel _groupByPayPeriodTempalateKey;
        /// <summary>
        /// Stays null until SetGroupingTemplates runs, so a binding to GroupByPayCenterTemplateKey
        /// reads null before then.
        /// </summary>
        private FundRequestGroupViewModel _groupByPayCenterTemplateKey;
        /// <summary>
        /// Like the pay-centre group, this stays null until SetGroupingTemplates assigns it.
        /// </summary>
        private FundRequestGroupViewModel _groupByPayPeriodTemplateKey;
        private decimal _totalTransactionValue;
        private decimal _totalMonthlyTransactionValue;
        private string _payItemId;
        private bool _isBankChargeLine;
        /// <summary>
        /// Holds one callback, replaced on each assignment. It is invoked with CrewPayCenter
        /// whenever TransactionValue actually changes.
        /// </summary>
        public Action<string> AmountChanged;

        /// <summary>
        /// Every property below follows one pattern. With no entity, the getter yields the type's
        /// default and the setter does nothing. A differing value is written through to the entity
        /// and marks the wrapper dirty. PropertyChanged is raised whenever an entity exists.
        /// </summary>
        public string PtaId
        {
            // The getter reads the entity on every access with no caching, so a change made
            // directly on the entity shows on the next read. It does not raise PropertyChanged,
            // though.
            get => Entity?.PtaId;
            set
            {
                // Assignments are silently dropped when no entity is wrapped. No notification is
                // raised in that case either.
                if (Entity == null)
                    return;

                // String != is ordinal and case-sensitive. Changing "abc" to "ABC" writes through
                // and marks the row dirty.
                if (Entity.PtaId != value)
                {
                    Entity.PtaId = value;
                    // Runs once per real change. Assigning the same value again never reaches this
                    // call.
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PtaId);
            }
        }

        public string CalId
        {
            // Together with CpcId, this feeds the payment-card rule. Only the value present when
            // OnInitialised ran affects IsTypePaymentCard.
            get => Entity?.CalId;
            set
            {
                if (Entity == null)
                    return;

                // A CalId of "   " differs from null here and is written through, yet the
                // payment-card rule treats both as missing.
                if (Entity.CalId != value)
                {
                    Entity.CalId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CalId);
            }
        }

        public string CrewId
        {
            // Returns null when no entity is wrapped, the same as an entity with no crew id. The
            // getter alone cannot tell the two cases apart.
            get => Entity?.CrewId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewId != value)
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewFirstName
        {
            // The first name is one of three inputs to the CrewName format. With a blank first
            // name, CrewName holds only the middle name after the last-name part.
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewFirstName != value)
                {
                    // Null and "" are unequal here. Clearing a value that was null to "" therefore
                    // writes "" through and marks the row dirty.
                    Entity.CrewFirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewFirstName);
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewMiddleName != value)
                {
                    // If the first name is present and this is null, the interpolation in
                    // OnInitialised leaves a trailing space after the first name.
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewMiddleName);
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewLastName != value)
                {
                    // A last name of only spaces is treated as blank by the CrewName rule, so no
                    // "Last, " prefix is produced for it.
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewLastName);
            }
        }

        public string CrewRank
        {
            get => Entity?.CrewRank;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewRank != value)
                {
                    // Compared ordinally, so "Master" and "master" count as different ranks and
                    // the change marks the row dirty.
                    Entity.CrewRank = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewRank);
            }
        }

        public string CrewRankCategory
        {
            get => Entity?.CrewRankCategory;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewRankCategory != value)
                {
                    Entity.CrewRankCategory = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewRankCategory);
            }
        }

        public string CrewNationality
        {
            get => Entity?.CrewNationality;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CrewNationality != value)
                {
                    Entity.CrewNationality = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewNationality);
            }
        }

        public DateTime? AllotmentCreatedDate
        {
            // Lifted DateTime? equality treats null and any date as unequal. Two values with the
            // same ticks count as equal.
            get => Entity?.AllotmentCreatedDate;
            set
            {
                if (Entity == null)
                    return;

                // DateTime equality compares ticks only and ignores Kind. Assigning the same
                // instant with a different Kind is skipped, so the entity keeps its old Kind.
                if (Entity.AllotmentCreatedDate != value)
                {
                    Entity.AllotmentCreatedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AllotmentCreatedDate);
            }
        }

        /// <summary>
        /// The only property whose change has a side effect beyond dirty tracking. Subscribers are
        /// told so that group totals can be recomputed.
        /// </summary>
        public decimal? TransactionValue
        {
            // Yields null both when no entity exists and when the entity holds no amount. This
            // getter cannot tell the two apart.
            get => Entity?.TransactionValue;
            set
            {
                if (Entity == null)
                    return;

                // Comparison uses lifted nullable equality, so changing from null to 0 counts as a
                // change, and setting the same value skips dirty marking and notification.
                if (Entity.TransactionValue != value)
                {
                    // The key sent to AmountChanged after this write is CrewPayCenter as fixed at
                    // construction or last assigned. It does not reflect CenterName or
                    // FundRequestStatusId as they are now.
                    Entity.TransactionValue = value;
                    // Dirty marking precedes the callback, so a listener that checks the row's
                    // dirty state sees it already marked.
                    AddConditionalIsDirty();
                    // Fires after the entity holds the new value, so a listener reading
                    // TransactionValue sees the updated amount. It fires before PropertyChanged is
                    // raised.
                    OnTransactionValueChanged();

                }

                // PropertyChanged is raised even when the value did not change, as in every setter
                // of this class. Only dirty marking and the amount notification are skipped for
                // equal values.
                RaisePropertyChanged(() => TransactionValue);
            }
        }

        public decimal? WageAmount
        {
            get => Entity?.WageAmount;
            set
            {
                if (Entity == null)
                    return;

                // decimal equality ignores scale. Assigning 1.00 when the entity holds 1.0 is
                // skipped, so the stored value keeps one decimal place.
                if (Entity.WageAmount != value)
                {
                    // Unlike TransactionValue, a wage change calls no amount callback, so group
                    // totals are not told about it.
                    Entity.WageAmount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => WageAmount);
            }
        }

        public string WageCurrency
        {
            get => Entity?.WageCurrency;
            set
            {
                if (Entity == null)
                    return;

                // The currency code is kept as plain text with no check against any list. Case
                // differences count as a change.
                if (Entity.WageCurrency != value)
                {
                    Entity.WageCurrency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => WageCurrency);
            }
        }

        public decimal? BnfAmount
        {
            get => Entity?.BnfAmount;
            set
            {
                if (Entity == null)
                    return;

                // Changing from null to 0 counts as a change and marks the row dirty. Setting 0
                // again is skipped.
                if (Entity.BnfAmount != value)
                {
                    Entity.BnfAmount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BnfAmount);
            }
        }

        public string BnfCurrency
        {
            get => Entity?.BnfCurrency;
            set
            {
                if (Entity == null)
                    return;

                // This currency and BnfAmount are independent. Changing one never converts or
                // clears the other.
                if (Entity.BnfCurrency != value)
                {
                    Entity.BnfCurrency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BnfCurrency);
            }
        }

        public string BeneficiaryAccountName
        {
            get => Entity?.BeneficiaryAccountName;
            set
            {
                if (Entity == null)
                    return;

                // Stored exactly as given. No trimming happens, so "Name " and "Name" are
                // different values.
                if (Entity.BeneficiaryAccountName != value)
                {
                    Entity.BeneficiaryAccountName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BeneficiaryAccountName);
            }
        }

        public string BeneficiaryBankName
        {
            get => Entity?.BeneficiaryBankName;
            set
            {
                if (Entity == null)
                    return;

                // Like the other string properties, an identical assignment skips dirty marking
                // and only raises PropertyChanged.
                if (Entity.BeneficiaryBankName != value)
                {
                    Entity.BeneficiaryBankName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BeneficiaryBankName);
            }
        }

        public string BeneficiaryAccountNumber
        {
            get => Entity?.BeneficiaryAccountNumber;
            set
            {
                if (Entity == null)
                    return;

                // The account number is compared and stored as a string, so leading zeros and
                // spaces are kept and count toward equality.
                if (Entity.BeneficiaryAccountNumber != value)
                {
                    Entity.BeneficiaryAccountNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BeneficiaryAccountNumber);
            }
        }

        /// <summary>
        /// Non-nullable flags fall back to false when there is no entity, so bindings never see
        /// null.
        /// </summary>
        public bool IsInvoiceCreated
        {
            // Reads false both with no entity and when the entity flag is false.
            get => Entity?.IsInvoiceCreated ?? false;
            set
            {
                if (Entity == null)
                    return;

                // Bool comparison: setting true on a row already true changes nothing on the
                // entity.
                if (Entity.IsInvoiceCreated != value)
                {
                    Entity.IsInvoiceCreated = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsInvoiceCreated);
            }
        }

        public bool IsPaid
        {
            // Falls back to false with no entity, like the other flags.
            get => Entity?.IsPaid ?? false;
            set
            {
                if (Entity == null)
                    return;

                // Only a real flip marks the row dirty. Setting IsPaid true twice marks it once.
                if (Entity.IsPaid != value)
                {
                    Entity.IsPaid = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsPaid);
            }
        }

        public string AllotmenType
        {
            // Compared with the DeductionColumnSortOrder.PC description in OnInitialised. The
            // match is ordinal, so a case difference leaves the payment-card flag false.
            get => Entity?.AllotmenType;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AllotmenType != value)
                {
                    // IsTypePaymentCard is not recomputed here. A row switched to the card type
                    // keeps the flag it had when it was built.
                    Entity.AllotmenType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AllotmenType);
            }
        }

        public string AccountCode
        {
            get => Entity?.AccountCode;
            set
            {
                if (Entity == null)
                    return;

                // Account code, AccId and AccountDesc are set separately. Changing one leaves the
                // other two as they were.
                if (Entity.AccountCode != value)
                {
                    Entity.AccountCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountCode);
            }
        }

        public string AccId
        {
            get => Entity?.AccId;
            set
            {
                if (Entity == null)
                    return;

                // No lookup is made. The description and code are not refreshed from this id.
                if (Entity.AccId != value)
                {
                    Entity.AccId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccId);
            }
        }

        public string AccountDesc
        {
            get => Entity?.AccountDesc;
            set
            {
                if (Entity == null)
                    return;

                // Stored as display text. Nothing in this class derives it from AccountCode or
                // AccId.
                if (Entity.AccountDesc != value)
                {
                    Entity.AccountDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountDesc);
            }
        }

        /// <summary>
        /// Falls back to 0 when there is no entity, which is indistinguishable from a stored status
        /// of 0.
        /// </summary>
        public int InvoiceStatus
        {
            // Returns 0 with no entity.
            get => Entity?.InvoiceStatus ?? 0;
            set
            {
                if (Entity == null)
                    return;

                // InvoiceStatusDescription is not updated alongside this number. The two can
                // disagree until both are set.
                if (Entity.InvoiceStatus != value)
                {
                    Entity.InvoiceStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => InvoiceStatus);
            }
        }

        public string CenterId
        {
            // Only CenterName takes part in the pay-centre key. CenterId plays no part in
            // CrewPayCenter.
            get => Entity?.CenterId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CenterId != value)
                {
                    // Writing a new centre id leaves CenterName and CrewPayCenter unchanged.
                    Entity.CenterId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CenterId);
            }
        }

        public string CenterName
        {
            get => Entity?.CenterName;
            set
            {
                if (Entity == null)
                    return;

                // After construction, rows moved to another centre through this setter keep
                // reporting the old key through AmountChanged.
                if (Entity.CenterName != value)
                {
                    Entity.CenterName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CenterName);
            }
        }

        public string PlpId
        {
            get => Entity?.PlpId;
            set
            {
                if (Entity == null)
                    return;

                // Passed through like the other ids. No related field is cleared or refreshed when
                // it changes.
                if (Entity.PlpId != value)
                {
                    Entity.PlpId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlpId);
            }
        }

        public string InvoiceHeaderText
        {
            get => Entity?.InvoiceHeaderText;
            set
            {
                if (Entity == null)
                    return;

                // Header text and InvoiceReference are independent strings on the entity. Setting
                // one does not affect IsInvoiceCreated.
                if (Entity.InvoiceHeaderText != value)
                {
                    Entity.InvoiceHeaderText = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => InvoiceHeaderText);
            }
        }

        public string InvoiceReference
        {
            get => Entity?.InvoiceReference;
            set
            {
                if (Entity == null)
                    return;

                // Ordinal comparison: a reference differing only in case is treated as new and
                // marks the row dirty.
                if (Entity.InvoiceReference != value)
                {
                    Entity.InvoiceReference = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => InvoiceReference);
            }
        }

        public string SwiftCode
        {
            get => Entity?.SwiftCode;
            set
            {
                if (Entity == null)
                    return;

                // No format check is made. Any string, including "", is written through when it
                // differs.
                if (Entity.SwiftCode != value)
                {
                    Entity.SwiftCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SwiftCode);
            }
        }

        public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity == null)
                    return;

                // Compared as text. Null and "" are different countries as far as dirty tracking
                // goes.
                if (Entity.CountryId != value)
                {
                    Entity.CountryId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CountryId);
            }
        }

        public bool IsError
        {
            get => Entity?.IsError ?? false;
            set
            {
                if (Entity == null)
                    return;

                // IsError, ErrorMessage and Errors are independent. Setting this flag neither
                // fills nor clears the message or the entity's error list.
                if (Entity.IsError != value)
                {
                    Entity.IsError = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsError);
            }
        }

        public string AllotmentStage
        {
            get => Entity?.AllotmentStage;
            set
            {
                if (Entity == null)
                    return;

                // Plain text stage value. Nothing in this class reads it to derive other
                // properties.
                if (Entity.AllotmentStage != value)
                {
                    Entity.AllotmentStage = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AllotmentStage);
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity == null)
                    return;

                // Display-only pass-through. It does not take part in CrewPayCenter or the
                // grouping keys built here.
                if (Entity.VesselName != value)
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        public string ClientId
        {
            get => Entity?.ClientId;
            set
            {
                if (Entity == null)
                    return;

                // Ids are compared case-sensitively, so "c1" and "C1" are different clients here.
                if (Entity.ClientId != value)
                {
                    Entity.ClientId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ClientId);
            }
        }

        public string VoucherNumber
        {
            get => Entity?.VoucherNumber;
            set
            {
                if (Entity == null)
                    return;

                // A voucher number is written through like any other string. No uniqueness is
                // checked in this class.
                if (Entity.VoucherNumber != value)
                {
                    Entity.VoucherNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VoucherNumber);
            }
        }

        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity == null)
                    return;

                // Changing the company id does not alter AccountCode or AccId.
                if (Entity.AccountingCompanyId != value)
                {
                    Entity.AccountingCompanyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public DateTime? FundRequestedOn
        {
            get => Entity?.FundRequestedOn;
            set
            {
                if (Entity == null)
                    return;

                // Like the other dates, null to a date counts as a change, and a value with the
                // same ticks is skipped.
                if (Entity.FundRequestedOn != value)
                {
                    Entity.FundRequestedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestedOn);
            }
        }

        public DateTime? FundReceivedOn
        {
            get => Entity?.FundReceivedOn;
            set
            {
                if (Entity == null)
                    return;

                // Independent of FundRequestedOn. No ordering between the two dates is enforced
                // here.
                if (Entity.FundReceivedOn != value)
                {
                    Entity.FundReceivedOn = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundReceivedOn);
            }
        }

        public int? RequestedDays
        {
            // Returns null with no entity. It is distinct from 0, so 0 is a real stored value.
            get => Entity?.RequestedDays;
            set
            {
                if (Entity == null)
                    return;

                // Lifted int? equality: null to 0 counts as a change, while 0 to 0 is skipped.
                if (Entity.RequestedDays != value)
                {
                    Entity.RequestedDays = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RequestedDays);
            }
        }

        public string FundRequestedBy
        {
            get => Entity?.FundRequestedBy;
            set
            {
                if (Entity == null)
                    return;

                // Stored as given. Nothing in this class sets it from the current user or from
                // FundRequestedOn.
                if (Entity.FundRequestedBy != value)
                {
                    Entity.FundRequestedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestedBy);
            }
        }

        public string InvoiceStatusDescription
        {
            get => Entity?.InvoiceStatusDescription;
            set
            {
                if (Entity == null)
                    return;

                // Not derived from InvoiceStatus. Both must be set for the text and the number to
                // agree.
                if (Entity.InvoiceStatusDescription != value)
                {
                    Entity.InvoiceStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => InvoiceStatusDescription);
            }
        }

        public string FundRequestStatusId
        {
            get => Entity?.FundRequestStatusId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.FundRequestStatusId != value)
                {
                    // A later status change leaves IsFundRequested and the status part of
                    // CrewPayCenter as they were. A row moved from status "A" to "B" still reports
                    // "North-A" if its centre was "North".
                    Entity.FundRequestStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestStatusId);
            }
        }

        public string FundRequestStatusDescription
        {
            get => Entity?.FundRequestStatusDescription;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.FundRequestStatusDescription != value)
                {
                    // Description, short code and colours are separate fields. Changing the status
                    // id does not refresh them.
                    Entity.FundRequestStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestStatusDescription);
            }
        }

        public string FundRequestStatusShortCode
        {
            get => Entity?.FundRequestStatusShortCode;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.FundRequestStatusShortCode != value)
                {
                    // A short code differing only in letter case counts as a change.
                    Entity.FundRequestStatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestStatusShortCode);
            }
        }

        public string FundRequestStatusForegroundColor
        {
            get => Entity?.FundRequestStatusForegroundColor;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.FundRequestStatusForegroundColor != value)
                {
                    // Kept as raw text. No colour parsing happens here, so an invalid value is
                    // stored as is and any failure would come from whatever converts it.
                    Entity.FundRequestStatusForegroundColor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestStatusForegroundColor);
            }
        }

        public string FundRequestStatusBackgroundColor
        {
            get => Entity?.FundRequestStatusBackgroundColor;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.FundRequestStatusBackgroundColor != value)
                {
                    // Like the foreground colour, this is only a string on the entity.
                    Entity.FundRequestStatusBackgroundColor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FundRequestStatusBackgroundColor);
            }
        }

        public string CpcId
        {
            get => Entity?.CpcId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.CpcId != value)
                {
                    // Feeds the payment-card rule only when CalId is blank. With a CalId present,
                    // the CpcId has no effect on IsTypePaymentCard.
                    Entity.CpcId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CpcId);
            }
        }

        public string PayId
        {
            get => Entity?.PayId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PayId != value)
                {
                    // Pass-through id. Changing it does not rebuild the grouping view models.
                    Entity.PayId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayId);
            }
        }

        public string PayPeriodName
        {
            get => Entity?.PayPeriodName;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PayPeriodName != value)
                {
                    // Setting a new period name leaves GroupByPayPeriodTemplateKey as it was
                    // built. SetGroupingTemplates must run again to build it from the new name.
                    Entity.PayPeriodName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayPeriodName);
            }
        }

        public bool PpoCancelled
        {
            // Falls back to false with no entity.
            get => Entity?.PpoCancelled ?? false;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PpoCancelled != value)
                {
                    // Independent of PtaCancelled. The two cancellation flags are stored and
                    // compared separately.
                    Entity.PpoCancelled = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PpoCancelled);
            }
        }

        public bool PtaCancelled
        {
            // Reads false both with no entity and for a row that is not cancelled.
            get => Entity?.PtaCancelled ?? false;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PtaCancelled != value)
                {
                    Entity.PtaCancelled = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PtaCancelled);
            }
        }

        public string PpcId
        {
            get => Entity?.PpcId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PpcId != value)
                {
                    // Ordinal string comparison decides whether this marks the row dirty.
                    Entity.PpcId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PpcId);
            }
        }

        public string PalId
        {
            get => Entity?.PalId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.PalId != value)
                {
                    // Passed straight to the entity. No other property here reads it.
                    Entity.PalId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PalId);
            }
        }

        public string AcaId
        {
            get => Entity?.AcaId;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AcaId != value)
                {
                    // Like PalId, a pure pass-through with the usual dirty and notification
                    // behaviour.
                    Entity.AcaId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AcaId);
            }
        }

        public string AccountCurrencyType
        {
            get => Entity?.AccountCurrencyType;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AccountCurrencyType != value)
                {
                    // Stored separately from AccountCurrency. Nothing in this class keeps the two
                    // consistent.
                    Entity.AccountCurrencyType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountCurrencyType);
            }
        }

        public string AccountCurrency
        {
            get => Entity?.AccountCurrency;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AccountCurrency != value)
                {
                    // Compared case-sensitively, so "usd" and "USD" are different currencies for
                    // dirty tracking.
                    Entity.AccountCurrency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccountCurrency);
            }
        }

        public string ErrorMessage
        {
            get => Entity?.ErrorMessage;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.ErrorMessage != value)
                {
                    // The Errors property reads the entity's error list, not this message, so
                    // setting ErrorMessage does not make Errors non-null.
                    Entity.ErrorMessage = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.RankShortCode != value)
                {
                    // Independent of CrewRank. Changing the rank does not update this short code.
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }

        public decimal? AllotmentAmount
        {
            get => Entity?.AllotmentAmount;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AllotmentAmount != value)
                {
                    // decimal? equality: null to 0 is a change. A value equal in amount but with a
                    // different scale, such as 5.0 and 5.00, is skipped.
                    Entity.AllotmentAmount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AllotmentAmount);
            }
        }

        public string AllotmentCurrency
        {
            get => Entity?.AllotmentCurrency;
            set
            {
                if (Entity == null)
                    return;

                if (Entity.AllotmentCurrency != value)
                {
                    // The allotment currency is separate from WageCurrency and BnfCurrency. No
                    // conversion between them happens here.
                    Entity.AllotmentCurrency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AllotmentCurrency);
            }
        }

        #endregion Properties

        /// <summary>
        /// Chains to the overload that creates an empty entity, passing isStartMarkingDirty as
        /// true.
        /// </summary>
        public CrewPostAllotmentDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller. isNew goes to the base unchanged.
        /// </summary>
        public CrewPostAllotmentDetailsViewModel(CrewPostAllotmentDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Runs after the base constructor has received the entity, so the derived values
            // reflect the data passed in rather than an empty row.
            OnInitialised();
        }

        /// <summary>
        /// The base receives a new, empty entity, so every property reads null, false or 0 until
        /// data is loaded. The isStartMarkingDirty flag controls whether the base starts tracking
        /// changes.
        /// </summary>
        public CrewPostAllotmentDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewPostAllotmentDetails(), context, true, isStartMarkingDirty, true)
        {
            // Runs against the empty entity just created, so the derived values reflect blank data
            // at this point.
            OnInitialised();
        }
        /// <summary>
        /// Derived display fields are computed once, at construction, from whatever the entity
        /// holds then. The constructor passes a fresh, empty CrewPostAllotmentDetails, so at that
        /// moment every string here is null. Later changes to CenterName, FundRequestStatusId, the
        /// crew names, AllotmenType, CalId or CpcId do not refresh IsFundRequested,
        /// IsTypePaymentCard, CrewPayCenter or CrewName unless this method is run again.
        /// </summary>
        private void OnInitialised()
        {
            // The status id is compared with the key of the FundRequested enum value using string
            // equality. A null or differing status leaves the flag false.
            IsFundRequested = EnumsHelper.GetKeyValue(FundRequestStatuses.FundRequested) == FundRequestStatusId;
            // && binds tighter than ||. The line is a payment card either when the allotment type
            // equals the description of DeductionColumnSortOrder.PC, or when it has no CalId but
            // does have a CpcId. Whitespace-only ids count as missing here.
            IsTypePaymentCard = EnumsHelper.GetDescription(DeductionColumnSortOrder.PC) == AllotmenType || string.IsNullOrWhiteSpace(CalId) && !string.IsNullOrWhiteSpace(CpcId);
            // The key is the centre name and the fund request status id joined by a hyphen. The
            // same string is passed to AmountChanged, so listeners receive the group key rather
            // than the amount. Null parts concatenate as empty, so a fresh entity gives "-".
            CrewPayCenter = this.CenterName + "-" + this.FundRequestStatusId;
            // Format is "Last, First Middle". The last name and comma are dropped when the last
            // name is blank. The first name is dropped when it is blank, leaving only the middle
            // name. For example, Last "Smith", First "John", Middle "A" gives "Smith, John A".
            // With no middle name, a trailing space remains ("Smith, John "). With only a last
            // name, the result ends in ", ".
            CrewName = (string.IsNullOrWhiteSpace(this.CrewLastName) ? "" : this.CrewLastName + ", ") + (string.IsNullOrWhiteSpace(this.CrewFirstName) ? $"{this.CrewMiddleName}" : $"{this.CrewFirstName} {this.CrewMiddleName}");
        }

        /// <summary>
        /// Notifies a single subscriber delegate, since AmountChanged is a public field rather than
        /// an event. Any outside code may replace or invoke it directly.
        /// </summary>
        private void OnTransactionValueChanged()
        {
            // Without this null check, an amount edit on a row nobody subscribed to would throw.
            if (AmountChanged != null)
            {
                // Passes the group key, not the new value, so the listener must recompute totals
                // for that pay centre itself.
                AmountChanged(this.CrewPayCenter);
            }
        }
        /// <summary>
        /// Returns null rather than an empty list when there are no errors or no entity. Bindings
        /// and callers must handle null. When errors exist, the entity's own list is returned, not
        /// a copy.
        /// </summary>
        public List<string> Errors => (Entity != null && Entity.ErrorsList.Any())?Entity.ErrorsList : null;

        /// <summary>
        /// Both grouping view models are built from this instance. Call this after the entity data
        /// is in place, because the groups read from the row.
        /// </summary>
        public void SetGroupingTemplates()
        {
            // Each call creates a new group view model and replaces the previous one. The setter
            // raises PropertyChanged for it.
            GroupByPayCenterTemplateKey = new FundRequestGroupViewModel(this, FundRequestGroupType.PayCenter);
            // Both groups receive this same row instance, so they are built from its state at the
            // time of this call.
            GroupByPayPeriodTemplateKey = new FundRequestGroupViewModel(this, FundRequestGroupType.PayPeriod);
        }

        /// <summary>
        /// This setter is public. Assigning a new key changes what later AmountChanged calls
        /// report, without changing CenterName or FundRequestStatusId.
        /// </summary>
        public string CrewPayCenter
        {
            get { return _crewPayCenter; }
            set
            {
                // There is no equality check. Every assignment raises PropertyChanged, and none
                // marks the row dirty.
                _crewPayCenter = value;
                RaisePropertyChanged(() => CrewPayCenter);
            }
        }

        public string CrewName
        {
            get { return _crewName; }
            set
            {
                // Written only to the field. After an outside assignment, the entity's name parts
                // and this display string can disagree.
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        public bool IsFundRequested
        {
            get { return _isFundRequested; }
            set
            {
                // Setting the flag does not change FundRequestStatusId on the entity.
                _isFundRequested = value;
                RaisePropertyChanged(() => IsFundRequested);
            }
        }

        public bool IsTypePaymentCard
        {
            get { return _isTypePaymentCard; }
            set
            {
                // Like the other derived values, this is not saved and does not mark the row
                // dirty.
                _isTypePaymentCard = value;
                RaisePropertyChanged(() => IsTypePaymentCard);
            }
        }

        public FundRequestGroupViewModel GroupByPayCenterTemplateKey
        {
            get { return _groupByPayCenterTemplateKey; }
            set
            {
                // Assigning null clears the group. Nothing in this class rebuilds it unless
                // SetGroupingTemplates runs.
                _groupByPayCenterTemplateKey = value;
                RaisePropertyChanged(() => GroupByPayCenterTemplateKey);
            }
        }

        public FundRequestGroupViewModel GroupByPayPeriodTemplateKey
        {
            get { return _groupByPayPeriodTemplateKey; }
            set
            {
                // Has the same replace-and-notify behaviour as the pay-centre group.
                _groupByPayPeriodTemplateKey = value;
                RaisePropertyChanged(() => GroupByPayPeriodTemplateKey);
            }
        }
        public decimal TotalMonthlyTransactionValue
        {
            // Returns 0 with no entity, which a caller cannot tell from a genuine total of 0.
            get { return Entity == null ? default(decimal) : Entity.TotalMonthlyTransactionValue; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals boxes both values and uses decimal value equality, so
                    // 5.0 and 5.00 count as equal and the stored scale is kept.
                    if (!Equals(Entity.TotalMonthlyTransactionValue, value))
                    {
                        Entity.TotalMonthlyTransactionValue = value;
                        // Unlike TransactionValue, changing a total fires no AmountChanged, so
                        // setting totals never triggers a further group recalculation.
                        AddConditionalIsDirty();
                    }
                    // Sits inside the entity check, so with no entity nothing is raised, the same
                    // outcome as the early return used elsewhere.
                    RaisePropertyChanged(() => TotalMonthlyTransactionValue);
                }
            }
        }

        public decimal TotalTransactionValue
        {
            get { return Entity == null ? default(decimal) : Entity.TotalTransactionValue; }
            set
            {
                if (Entity != null)
                {
                    // Compares like the monthly total: equal amounts with a different scale are
                    // skipped.
                    if (!Equals(Entity.TotalTransactionValue, value))
                    {
                        Entity.TotalTransactionValue = value;
                        // A change to this total marks the row dirty like any entity field, even
                        // though the value may be computed by a caller rather than typed by a
                        // user.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTransactionValue);
                }
            }
        }
    }
}
