/*
 * Wraps a ClientSetUpDetail entity as a bindable view model for client payroll set-up. Each
 * entity-backed property reads from Entity and writes back only when the value differs. A real
 * change marks the model dirty, and every set raises PropertyChanged while an Entity exists. The
 * constructors that take a navigation context register validation rules through OnInitialised.
 * When IncludeAllCrew flips, OnIncludeAllCrewChanged resets a block of settings, swaps the owner,
 * portage, payslip, allotment and OB submission rules, and then calls the
 * OnEnableDirectCrewEmploymentChanged callback. Saving goes through the gross payroll service, and
 * Cleanup detaches the timesheet handlers and that callback.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.ShipSure;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Helpers;
using System.Threading;
using GalaSoft.MvvmLight;
using System.Windows;
using Newtonsoft.Json;
using System.Management;
using System.Diagnostics;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Utilities;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ClientSetUpDetailViewModel : BaseEntityWrapper<ClientSetUpDetail>
    {
        #region Properties

        /// <summary>
        /// This is the shared shape of the entity-backed properties below. The getter falls back to
        /// an empty value (null here) when no Entity is attached. The setter does nothing at all
        /// without an Entity, so nothing is stored or announced until a ClientSetUpDetail is
        /// wrapped.
        /// </summary>
        public string ClientIdentifier
        {
            get { return Entity != null ? Entity.ClientIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares value types by value.
                    // Assigning the same text, e.g. "ABC" over "ABC", therefore skips both the
                    // write and the dirty mark.
                    if (!object.Equals(Entity.ClientIdentifier, value))
                    {
                        Entity.ClientIdentifier = value;
                        // Only a real change reaches AddConditionalIsDirty, so binding the same
                        // value again does not flag the record as edited.
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value was unchanged. The bulk
                    // assignments in OnIncludeAllCrewChanged therefore notify for every field they
                    // touch, changed or not.
                    RaisePropertyChanged(() => ClientIdentifier);
                }
            }
        }

        /// <summary>
        /// Client name is required: its rule in CreateValidations rejects null, empty and
        /// whitespace-only text such as "  ".
        /// </summary>
        public string ClientName
        {
            get { return Entity != null ? Entity.ClientName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        
        /// <summary>
        /// This property is non-nullable, so with no Entity the getter reports false rather than
        /// null. The same holds for the other plain bool properties further down.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        
        /// <summary>
        /// Start date has its own required rule. CreateValidations also checks it against EndDate
        /// from both sides.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        
        /// <summary>
        /// End date may stay null; only its order against StartDate is validated.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Required by the pay frequency rule; whitespace counts as blank.
        /// </summary>
        public string FrequencyIdentifier
        {
            get { return Entity != null ? Entity.FrequencyIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyIdentifier, value))
                    {
                        Entity.FrequencyIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyIdentifier);
                }
            }
        }

        /// <summary>
        /// No rule in this file refers to this description, and the IncludeAllCrew switch does not
        /// touch it, so it is stored exactly as bound.
        /// </summary>
        public string FrequencyDescription
        {
            get { return Entity != null ? Entity.FrequencyDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrequencyDescription, value))
                    {
                        Entity.FrequencyDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyDescription);
                }
            }
        }

        /// <summary>
        /// Required in every mode, unlike the portage template, which the IncludeAllCrew switch can
        /// make optional.
        /// </summary>
        public string ActivityScheduleTemplateId
        {
            get { return Entity != null ? Entity.ActivityScheduleTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityScheduleTemplateId, value))
                    {
                        Entity.ActivityScheduleTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityScheduleTemplateId);
                }
            }
        }
        
        /// <summary>
        /// Cleared to null when IncludeAllCrew turns on. It is required only while IncludeAllCrew
        /// is false, through either the conditional rule from CreateValidations or the
        /// unconditional rule added when the flag turns off.
        /// </summary>
        public string PortageTemplateId
        {
            get { return Entity != null ? Entity.PortageTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortageTemplateId, value))
                    {
                        Entity.PortageTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortageTemplateId);
                }
            }
        }
        
        /// <summary>
        /// Required currency; a blank or whitespace id fails its rule.
        /// </summary>
        public string CurrencyId
        {
            get { return Entity != null ? Entity.CurrencyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// Its blank check is one of the fixed rules that OnIncludeAllCrewChanged never removes, so
        /// an empty value fails whatever IncludeAllCrew is set to.
        /// </summary>
        public string PayPeriodClosureBehaviour
        {
            get { return Entity != null ? Entity.PayPeriodClosureBehaviour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayPeriodClosureBehaviour, value))
                    {
                        Entity.PayPeriodClosureBehaviour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayPeriodClosureBehaviour);
                }
            }
        }
        
        /// <summary>
        /// Cleared to null when IncludeAllCrew turns on, and required only while IncludeAllCrew is
        /// false, like PortageTemplateId.
        /// </summary>
        public string PayslipFormat
        {
            get { return Entity != null ? Entity.PayslipFormat : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayslipFormat, value))
                    {
                        Entity.PayslipFormat = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayslipFormat);
                }
            }
        }
        
        /// <summary>
        /// Follows the same clear-and-require cycle as PayslipFormat when IncludeAllCrew flips.
        /// </summary>
        public string AllotmentFileOption
        {
            get { return Entity != null ? Entity.AllotmentFileOption : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentFileOption, value))
                    {
                        Entity.AllotmentFileOption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentFileOption);
                }
            }
        }
        
        /// <summary>
        /// Limited to at most 99 when set: 99 passes and 100 fails. Null always passes, and null is
        /// the value the IncludeAllCrew switch writes.
        /// </summary>
        public int? MaxTravelDays
        {
            get { return Entity != null ? Entity.MaxTravelDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxTravelDays, value))
                    {
                        Entity.MaxTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxTravelDays);
                }
            }
        }

        /// <summary>
        /// Forced to false when IncludeAllCrew turns on; switching the flag off leaves it as it is.
        /// </summary>
        public bool? ContractDatesLock
        {
            get { return Entity != null ? Entity.ContractDatesLock : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractDatesLock, value))
                    {
                        Entity.ContractDatesLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDatesLock);
                }
            }
        }

        /// <summary>
        /// No rule in this file refers to this flag, and the IncludeAllCrew switch does not touch
        /// it.
        /// </summary>
        public bool? CrewChangeInOffice
        {
            get { return Entity != null ? Entity.CrewChangeInOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewChangeInOffice, value))
                    {
                        Entity.CrewChangeInOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeInOffice);
                }
            }
        }

        /// <summary>
        /// Has the same upper limit of 99 as MaxTravelDays: null passes and 100 fails.
        /// </summary>
        public int? ContractDaysDIFF
        {
            get { return Entity != null ? Entity.ContractDaysDIFF : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractDaysDIFF, value))
                    {
                        Entity.ContractDaysDIFF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDaysDIFF);
                }
            }
        }
        
        /// <summary>
        /// Id and name of the accounting company are stored separately, so setting one does not
        /// update the other. Neither is validated here.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        
        /// <summary>
        /// Like the other name and description properties, this is written straight to the entity
        /// with no lookup against its id.
        /// </summary>
        public string AccountingCompanyName
        {
            get { return Entity != null ? Entity.AccountingCompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        
        /// <summary>
        /// Chart header id and description are independent values, and neither has a rule in this
        /// file.
        /// </summary>
        public string ChartHeaderId
        {
            get { return Entity != null ? Entity.ChartHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }
        
        public string ChartHeaderDescription
        {
            get { return Entity != null ? Entity.ChartHeaderDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderDescription, value))
                    {
                        Entity.ChartHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderDescription);
                }
            }
        }
        
        /// <summary>
        /// Its validation message calls this field Owner. It is required only when IncludeAllCrew
        /// is true, and its rule is removed when the flag turns off.
        /// </summary>
        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        
        /// <summary>
        /// The owner name is stored independently of CompanyId, and the owner rule checks only the
        /// id, so a filled name with a blank id still fails.
        /// </summary>
        public string CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Reset to false when all crew are included.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get { return Entity != null ? Entity.IsVesselOnboard : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselOnboard, value))
                    {
                        Entity.IsVesselOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselOnboard);
                }
            }
        }

        /// <summary>
        /// Not touched by the IncludeAllCrew switch or by any rule in this file.
        /// </summary>
        public bool? IntegrateToAccount
        {
            get { return Entity != null ? Entity.IntegrateToAccount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntegrateToAccount, value))
                    {
                        Entity.IntegrateToAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntegrateToAccount);
                }
            }
        }

        /// <summary>
        /// Both send flags, this one and IsSendToVesselMaster, are reset to false when
        /// IncludeAllCrew turns on.
        /// </summary>
        public bool? IsSendToSeaFerar
        {
            get { return Entity != null ? Entity.IsSendToSeaFerar : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSendToSeaFerar, value))
                    {
                        Entity.IsSendToSeaFerar = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSendToSeaFerar);
                }
            }
        }

        public bool? IsSendToVesselMaster
        {
            get { return Entity != null ? Entity.IsSendToVesselMaster : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSendToVesselMaster, value))
                    {
                        Entity.IsSendToVesselMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSendToVesselMaster);
                }
            }
        }
        
        /// <summary>
        /// Cleared to null by the IncludeAllCrew switch; no rule applies to it.
        /// </summary>
        public string TravelPayId
        {
            get { return Entity != null ? Entity.TravelPayId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelPayId, value))
                    {
                        Entity.TravelPayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelPayId);
                }
            }
        }
        
        /// <summary>
        /// Stored independently of MaxPFContribution; neither property checks the other.
        /// </summary>
        public bool? IsPFApplicable
        {
            get { return Entity != null ? Entity.IsPFApplicable : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPFApplicable, value))
                    {
                        Entity.IsPFApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPFApplicable);
                }
            }
        }
        
        /// <summary>
        /// No range rule is registered for this amount, so any decimal, including a negative one,
        /// is stored as given.
        /// </summary>
        public decimal? MaxPFContribution
        {
            get { return Entity != null ? Entity.MaxPFContribution : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxPFContribution, value))
                    {
                        Entity.MaxPFContribution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxPFContribution);
                }
            }
        }
        
        /// <summary>
        /// Set to true when IncludeAllCrew turns on, one of the flags that switch forces on rather
        /// than off.
        /// </summary>
        public bool? IsPaymentExcluded
        {
            get { return Entity != null ? Entity.IsPaymentExcluded : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPaymentExcluded, value))
                    {
                        Entity.IsPaymentExcluded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPaymentExcluded);
                }
            }
        }
        
        /// <summary>
        /// Besides IncludeOBandTransit and IncludeAllCrew, this is the only entity property whose
        /// setter does more than store, mark dirty and notify: a real change also raises
        /// TimesheetSelectionChanged.
        /// </summary>
        public bool? IsCliTimesheet
        {
            get { return Entity != null ? Entity.IsCliTimesheet : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCliTimesheet, value))
                    {
                        Entity.IsCliTimesheet = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so a
                        // TimesheetSelectionChanged handler that reads IsCliTimesheet sees that
                        // value. PropertyChanged for this property is raised only after the
                        // handlers return.
                        OnIsCliTimesheetChanged();
                    }
                    RaisePropertyChanged(() => IsCliTimesheet);
                }
            }
        }
        
        /// <summary>
        /// Forced to true by the IncludeAllCrew switch.
        /// </summary>
        public bool? IsCliEarningDeduction
        {
            get { return Entity != null ? Entity.IsCliEarningDeduction : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCliEarningDeduction, value))
                    {
                        Entity.IsCliEarningDeduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCliEarningDeduction);
                }
            }
        }

        /// <summary>
        /// The IncludeAllCrew switch sets MutipleVessel, a separate view-model property, and never
        /// writes this entity flag.
        /// </summary>
        public bool? IsMutipleVessel
        {
            get { return Entity != null ? Entity.IsMutipleVessel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMutipleVessel, value))
                    {
                        Entity.IsMutipleVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMutipleVessel);
                }
            }
        }

        /// <summary>
        /// The three due-day properties are set to null together when IncludeAllCrew turns on, and
        /// no range rule covers them in this file.
        /// </summary>
        public int? CliSendDueDay
        {
            get { return Entity != null ? Entity.CliSendDueDay : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CliSendDueDay, value))
                    {
                        Entity.CliSendDueDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CliSendDueDay);
                }
            }
        }

        public int? CliReceiveDueDay
        {
            get { return Entity != null ? Entity.CliReceiveDueDay : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CliReceiveDueDay, value))
                    {
                        Entity.CliReceiveDueDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CliReceiveDueDay);
                }
            }
        }

        public int? CliApproveDueDay
        {
            get { return Entity != null ? Entity.CliApproveDueDay : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CliApproveDueDay, value))
                    {
                        Entity.CliApproveDueDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CliApproveDueDay);
                }
            }
        }

        /// <summary>
        /// Reset to false when IncludeAllCrew turns on.
        /// </summary>
        public bool? AllowPartDays
        {
            get { return Entity != null ? Entity.AllowPartDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowPartDays, value))
                    {
                        Entity.AllowPartDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowPartDays);
                }
            }
        }

        /// <summary>
        /// Forced to true by the IncludeAllCrew switch.
        /// </summary>
        public bool? IsExcludeTravelDays
        {
            get { return Entity != null ? Entity.IsExcludeTravelDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExcludeTravelDays, value))
                    {
                        Entity.IsExcludeTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExcludeTravelDays);
                }
            }
        }

        /// <summary>
        /// A real change raises IncludeOBAndTransitSelectionChanged. The IncludeAllCrew switch
        /// leaves this value alone, so the cascade never fires that event.
        /// </summary>
        public bool? IncludeOBandTransit
        {
            get { return Entity != null ? Entity.IncludeOBandTransit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeOBandTransit, value))
                    {
                        Entity.IncludeOBandTransit = value;
                        AddConditionalIsDirty();
                        // Called after the entity is updated and before PropertyChanged for this
                        // property, the same order IsCliTimesheet uses.
                        OnIncludeOBandTransitChanged();
                    }
                    RaisePropertyChanged(() => IncludeOBandTransit);
                }
            }
        }

        /// <summary>
        /// Not touched by the IncludeAllCrew switch or by any rule.
        /// </summary>
        public bool? AllowPreProcessEstimations
        {
            get { return Entity != null ? Entity.AllowPreProcessEstimations : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllowPreProcessEstimations, value))
                    {
                        Entity.AllowPreProcessEstimations = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowPreProcessEstimations);
                }
            }
        }

        /// <summary>
        /// Reset to false by the IncludeAllCrew switch, along with IsSignOnSignOffDateVisible
        /// below.
        /// </summary>
        public bool? IsFdsRequired
        {
            get { return Entity != null ? Entity.IsFdsRequired : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFdsRequired, value))
                    {
                        Entity.IsFdsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFdsRequired);
                }
            }
        }

        public bool? IsSignOnSignOffDateVisible
        {
            get { return Entity != null ? Entity.IsSignOnSignOffDateVisible : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOnSignOffDateVisible, value))
                    {
                        Entity.IsSignOnSignOffDateVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSignOnSignOffDateVisible);
                }
            }
        }

        public bool? CanSplitPortageByCategory
        {
            get { return Entity != null ? Entity.CanSplitPortageByCategory : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanSplitPortageByCategory, value))
                    {
                        Entity.CanSplitPortageByCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanSplitPortageByCategory);
                }
            }
        }

        /// <summary>
        /// Both extra-crew flags, this one and IncludeExtraCrewInSummaryReport, are reset to false
        /// when all crew are included.
        /// </summary>
        public bool? IncludeExtraCrewInPortage
        {
            get { return Entity != null ? Entity.IncludeExtraCrewInPortage : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeExtraCrewInPortage, value))
                    {
                        Entity.IncludeExtraCrewInPortage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeExtraCrewInPortage);
                }
            }
        }

        public bool? IncludeExtraCrewInSummaryReport
        {
            get { return Entity != null ? Entity.IncludeExtraCrewInSummaryReport : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeExtraCrewInSummaryReport, value))
                    {
                        Entity.IncludeExtraCrewInSummaryReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeExtraCrewInSummaryReport);
                }
            }
        }

        /// <summary>
        /// Its rule caps it at 99, like MaxTravelDays, but the IncludeAllCrew switch never changes
        /// this one.
        /// </summary>
        public int? MaxOverTimeHours
        {
            get { return Entity != null ? Entity.MaxOverTimeHours : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxOverTimeHours, value))
                    {
                        Entity.MaxOverTimeHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxOverTimeHours);
                }
            }
        }

        /// <summary>
        /// This property is non-nullable, so without an Entity the getter reports 0 rather than
        /// null. The IncludeAllCrew switch swaps its day-of-month rule between a conditional and an
        /// unconditional form.
        /// </summary>
        public int OBSubmissionDay
        {
            get { return Entity != null ? Entity.OBSubmissionDay : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OBSubmissionDay, value))
                    {
                        Entity.OBSubmissionDay = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OBSubmissionDay);
                }
            }
        }

        /// <summary>
        /// Reset to false when all crew are included. As a plain bool, it reads as false when there
        /// is no Entity.
        /// </summary>
        public bool EnableSeniorityRate
        {
            get { return Entity != null ? Entity.EnableSeniorityRate : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnableSeniorityRate, value))
                    {
                        Entity.EnableSeniorityRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnableSeniorityRate);
                }
            }
        }

        /// <summary>
        /// Reset to false together with EnableSeniorityRate by the IncludeAllCrew switch.
        /// </summary>
        public bool ImportOTHoursTA
        {
            get { return Entity != null ? Entity.ImportOTHoursTA : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImportOTHoursTA, value))
                    {
                        Entity.ImportOTHoursTA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImportOTHoursTA);
                }
            }
        }

        /// <summary>
        /// A real change here resets many other settings and swaps several validation rules through
        /// OnIncludeAllCrewChanged.
        /// </summary>
        public bool IncludeAllCrew
        {
            get { return Entity != null ? Entity.IncludeAllCrew : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeAllCrew, value))
                    {
                        Entity.IncludeAllCrew = value;
                        AddConditionalIsDirty();
                        // The cascade runs before PropertyChanged for IncludeAllCrew. Every
                        // dependent property raises its own notification first, and the
                        // OnEnableDirectCrewEmploymentChanged callback fires before listeners hear
                        // about IncludeAllCrew itself.
                        OnIncludeAllCrewChanged();
                    }
                    RaisePropertyChanged(() => IncludeAllCrew);
                }
            }
        }

        /// <summary>
        /// This is the only setting the IncludeAllCrew switch writes in both branches: false when
        /// turned on, true when turned off.
        /// </summary>
        public bool EnableVesselEmail
        {
            get { return Entity != null ? Entity.EnableVesselEmail : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnableVesselEmail, value))
                    {
                        Entity.EnableVesselEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnableVesselEmail);
                }
            }
        }

        /// <summary>
        /// Not touched by the IncludeAllCrew switch or by any rule in this file.
        /// </summary>
        public bool CheckPreviousMonthPosted
        {
            get { return Entity != null ? Entity.CheckPreviousMonthPosted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CheckPreviousMonthPosted, value))
                    {
                        Entity.CheckPreviousMonthPosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CheckPreviousMonthPosted);
                }
            }
        }

        public bool RestrictOverdueContracts
        {
            get { return Entity != null ? Entity.RestrictOverdueContracts : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RestrictOverdueContracts, value))
                    {
                        Entity.RestrictOverdueContracts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestrictOverdueContracts);
                }
            }
        }

        /// <summary>
        /// Set to true together with IsApplyCertificatePayments when all crew are included; turning
        /// the flag off leaves both as they are.
        /// </summary>
        public bool IsImportExpenses
        {
            get { return Entity != null ? Entity.IsImportExpenses : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsImportExpenses, value))
                    {
                        Entity.IsImportExpenses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsImportExpenses);
                }
            }
        }

        public bool IsApplyCertificatePayments
        {
            get { return Entity != null ? Entity.IsApplyCertificatePayments : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplyCertificatePayments, value))
                    {
                        Entity.IsApplyCertificatePayments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplyCertificatePayments);
                }
            }
        }

        /// <summary>
        /// Not touched by any rule or by the IncludeAllCrew switch.
        /// </summary>
        public bool IsLeisure
        {
            get { return Entity != null ? Entity.IsLeisure : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLeisure, value))
                    {
                        Entity.IsLeisure = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLeisure);
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Wraps an existing entity using the base defaults and registers the validation rules.
        /// </summary>
        public ClientSetUpDetailViewModel(ClientSetUpDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Forwards isStartMarkingDirty along with fixed false and true flags to the base. A call
        /// with exactly these three arguments binds here rather than to the modify overload,
        /// because C# prefers the candidate that needs no default argument.
        /// </summary>
        public ClientSetUpDetailViewModel(ClientSetUpDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        //For create
        public ClientSetUpDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ClientSetUpDetail(), context, true, isStartMarkingDirty, true)
        {                       
            // Wraps a fresh ClientSetUpDetail and passes true as the third base argument, the same
            // value the modify constructor computes when the identifier is blank.
            OnInitialised();
        }

        /// <summary>
        /// The parameterless form skips OnInitialised, so a model built this way has none of the
        /// rules from CreateValidations.
        /// </summary>
        public ClientSetUpDetailViewModel()
        {
        }

        /// <summary>
        /// Only the IsCliTimesheet setter calls this, after a real change; with no subscribers it
        /// does nothing.
        /// </summary>
        private void OnIsCliTimesheetChanged()
        {
            if (TimesheetSelectionChanged != null)
            {
                TimesheetSelectionChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Handlers receive this view model as sender and EventArgs.Empty; Cleanup removes them
        /// all.
        /// </summary>
        public event EventHandler TimesheetSelectionChanged;

        /// <summary>
        /// Same pattern as OnIsCliTimesheetChanged, but for IncludeOBandTransit.
        /// </summary>
        private void OnIncludeOBandTransitChanged()
        {
            if (IncludeOBAndTransitSelectionChanged != null)
            {
                IncludeOBAndTransitSelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the IncludeOBandTransit setter raises this event, through
        /// OnIncludeOBandTransitChanged.
        /// </summary>
        public event EventHandler IncludeOBAndTransitSelectionChanged;

        /// <summary>
        /// Runs only when IncludeAllCrew actually changes, after the entity holds the new value, so
        /// the branch reads the value just set.
        /// </summary>
        private void OnIncludeAllCrewChanged()
        {
            // Without an Entity the setter never calls this method, so the branch always works
            // against a wrapped entity.
            if (IncludeAllCrew)
            {
                // Each assignment goes through its property setter, so every change marks the
                // model dirty and raises PropertyChanged; unchanged values only raise
                // PropertyChanged.
                IsPaymentExcluded = true;
                CanSplitPortageByCategory = true;
                IsExcludeTravelDays = true;
                ContractDatesLock = false;
                // MutipleVessel is view-model state, not an entity field, so this set raises
                // PropertyChanged but does not mark the model dirty.
                MutipleVessel = true;
                EnableSeniorityRate = false;
                ImportOTHoursTA = false;
                // Setting IsCliTimesheet here can raise TimesheetSelectionChanged from inside this
                // method when the value was not already false.
                IsCliTimesheet = false;
                IsCliEarningDeduction = true;
                // The three due days become null, which their nullable int types allow.
                CliSendDueDay = null;
                CliReceiveDueDay = null;
                CliApproveDueDay = null;
                AllowPartDays = false;
                IsFdsRequired = false;
                IsSignOnSignOffDateVisible = false;
                OBSubmissionDay = 0;
                IsVesselOnboard = false;
                IncludeExtraCrewInPortage = false;
                IncludeExtraCrewInSummaryReport = false;
                EnableVesselEmail = false;
                PortageTemplateId = null;
                PayslipFormat = null;
                AllotmentFileOption = null;
                MaxTravelDays = null;
                TravelPayId = null;
                IsSendToSeaFerar = false;
                IsSendToVesselMaster = false;
                // CanSplitPortageByCategory is set true above and false here, so the final value
                // after this block is false.
                CanSplitPortageByCategory = false;
                IsImportExpenses = true;
                IsApplyCertificatePayments = true;
                // Period closure must stay non-blank, since its validation rule is always
                // registered; "1" keeps it valid while all crew are included.
                PayPeriodClosureBehaviour = "1";

                // Rules are keyed by property name, so each add checks the key first and each
                // remove checks it exists; toggling IncludeAllCrew repeatedly never adds a rule
                // twice.
                if (!ValidationRules.ContainsKey(GetPropertyName(() => CompanyId)))
                {
                    // On the first switch to true after construction, the conditional owner rule
                    // from CreateValidations is still registered, so this add is skipped. The
                    // unconditional rule here is added only after the off branch has removed the
                    // earlier one.
                    AddPropertyValidation(() => CompanyId, () => 
                        string.IsNullOrWhiteSpace(CompanyId) ? "Owner cannot be blank." : null);
                }
                
                // With all crew included the portage, payslip, allotment and OB submission fields
                // are cleared above, so their required rules are dropped to keep the cleared
                // values from failing validation.
                if (ValidationRules.ContainsKey(GetPropertyName(() => PortageTemplateId)))
                {
                    // Removes whichever portage rule is present, conditional or unconditional.
                    RemovePropertyValidation(() => PortageTemplateId);
                }
                
                if (ValidationRules.ContainsKey(GetPropertyName(() => PayslipFormat)))
                {
                    RemovePropertyValidation(() => PayslipFormat);
                }
                
                if (ValidationRules.ContainsKey(GetPropertyName(() => AllotmentFileOption)))
                {
                    // Removes the allotment rule in either form, just as for portage and payslip.
                    RemovePropertyValidation(() => AllotmentFileOption);
                }
                
                if (ValidationRules.ContainsKey(GetPropertyName(() => OBSubmissionDay)))
                {
                    // With this rule gone, the 0 written above raises no range error while all
                    // crew are included.
                    RemovePropertyValidation(() => OBSubmissionDay);
                }
                
            }
            else
            {
                // Turning IncludeAllCrew off switches EnableVesselEmail back on, the reverse of
                // the false set in the branch above.
                EnableVesselEmail = true;
                // Owner is required only while all crew are included, so its rule is dropped here.
                if (ValidationRules.ContainsKey(GetPropertyName(() => CompanyId)))
                {
                    // Removes either form of the owner rule; the next switch to true adds it back
                    // in unconditional form.
                    RemovePropertyValidation(() => CompanyId);
                }

                // These adds are skipped while the conditional rules from CreateValidations are
                // still present. The unconditional messages therefore appear only after an earlier
                // switch to true has removed those rules.
                if (!ValidationRules.ContainsKey(GetPropertyName(() => PortageTemplateId)))
                {
                    // A blank or whitespace portage template fails here regardless of
                    // IncludeAllCrew.
                    AddPropertyValidation(() => PortageTemplateId, () => 
                        string.IsNullOrWhiteSpace(PortageTemplateId) ? "Portage template cannot be blank." : null);
                }

                if (!ValidationRules.ContainsKey(GetPropertyName(() => PayslipFormat)))
                {
                    // Same blank check as the conditional version in CreateValidations, without
                    // the IncludeAllCrew test.
                    AddPropertyValidation(() => PayslipFormat, () => 
                        string.IsNullOrWhiteSpace(PayslipFormat) ? "Payslip format cannot be blank." : null);
                }

                if (!ValidationRules.ContainsKey(GetPropertyName(() => AllotmentFileOption)))
                {
                    // The allotment option gets the same unconditional blank check.
                    AddPropertyValidation(() => AllotmentFileOption, () => 
                        string.IsNullOrWhiteSpace(AllotmentFileOption) ? "Allotment file option cannot be blank." : null);
                }

                // OBSubmissionDay is an int, so a cleared value reads as 0 and fails this 1-31
                // range check until a day is chosen.
                if (!ValidationRules.ContainsKey(GetPropertyName(() => OBSubmissionDay)))
                {
                    // Unlike the CreateValidations form, this range check ignores IncludeAllCrew;
                    // for example, 15 passes.
                    AddPropertyValidation(() => OBSubmissionDay, () => 
                    (OBSubmissionDay < 1 || OBSubmissionDay > 31) ? "OB Submission Day of Month should be between 1-31." : null);
                }
            }

            // Listeners are told after the values and rules have been switched, so they see the
            // final state of both branches.
            if (OnEnableDirectCrewEmploymentChanged != null)
            {
                // The callback takes no arguments, so listeners must read IncludeAllCrew and the
                // other settings from this view model.
                OnEnableDirectCrewEmploymentChanged();
            }
        }

        /// <summary>
        /// Case-insensitive pattern of the form name@domain followed by a final part of 2 or 3 word
        /// characters; it has no end anchor, so text after a match is accepted.
        /// </summary>
        private Regex regex = new Regex("^([\\w\\.\\-]+)@([\\w\\-\\.]+)([.]+[(\\w)]{2,3})", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        //For modify
        public ClientSetUpDetailViewModel(ClientSetUpDetail entity, INavigationContext context, bool isStartMarkingDirty, bool hasMutipleVessel = false)
            : base(entity, context, entity != null ? string.IsNullOrWhiteSpace(entity.ClientIdentifier) : true, isStartMarkingDirty, true)
        {
            // Assigned through the property, so HasMutipleVessel raises PropertyChanged during
            // construction; the validation setup never reads it.
            HasMutipleVessel = hasMutipleVessel;
            OnInitialised();
        }

        #endregion

        #region Validations
        /// <summary>
        /// Entry point called by each constructor that takes a navigation context.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Registers the fixed rules, then the rules that depend on IncludeAllCrew. The dependent
        /// rules read IncludeAllCrew when evaluated, so they hold for either setting;
        /// OnIncludeAllCrewChanged later swaps them for unconditional rules or removes them.
        /// </summary>
        private void CreateValidations()
        {
            //General
            AddPropertyValidation(() => ClientName, () =>
            string.IsNullOrWhiteSpace(ClientName) ? "Client name cannot be blank." : null);

            // A fixed rule, never removed by OnIncludeAllCrewChanged.
            AddPropertyValidation(() => FrequencyIdentifier, () =>
            string.IsNullOrWhiteSpace(FrequencyIdentifier) ? "Pay frequency cannot be blank." : null);

            AddPropertyValidation(() => ActivityScheduleTemplateId, () =>
            string.IsNullOrWhiteSpace(ActivityScheduleTemplateId) ? "Activity schedule template cannot be blank." : null);

            // Blank and whitespace period closure values both fail; OnIncludeAllCrewChanged keeps
            // this rule in place.
            AddPropertyValidation(() => PayPeriodClosureBehaviour, () =>
            string.IsNullOrWhiteSpace(PayPeriodClosureBehaviour) ? "Period closure cannot be blank." : null);

            // A null limit passes; only values above 99 fail, so negative values are not rejected
            // by this rule.
            AddPropertyValidation(() => MaxTravelDays, () =>
            MaxTravelDays.HasValue && MaxTravelDays.Value > 99 ? "Max travel days cannot be greater than 99." : null);

            // Example: 99 hours passes, 100 fails and null passes; a negative value is also
            // accepted.
            AddPropertyValidation(() => MaxOverTimeHours, () =>
            MaxOverTimeHours.HasValue && MaxOverTimeHours.Value > 99 ? "Max overtime hours cannot be greater than 99." : null);

            // Only the upper bound is checked: 100 fails and -5 passes.
            AddPropertyValidation(() => ContractDaysDIFF, () =>
            ContractDaysDIFF.HasValue && ContractDaysDIFF.Value > 99 ? "Contract days difference cannot be greater than 99." : null);

            AddPropertyValidation(() => CurrencyId, () =>
            string.IsNullOrWhiteSpace(CurrencyId) ? "Currency cannot be blank." : null);

            // The end date may be blank; it fails only when both dates are set and start is after
            // end, e.g. start 10 May, end 9 May. Equal dates pass.
            AddPropertyValidation(() => EndDate, () =>
            {
                // Both dates must be present before they are compared; if either is missing, this
                // rule returns null.
                if (EndDate.HasValue && StartDate.HasValue && StartDate.Value > EndDate.Value)
                {
                    return "End date cannot be less than start date. ";
                }
                else
                {
                    return null;
                }
            });

            // Start date is required, and the start/end order is checked from both sides so
            // whichever field was edited shows the message.
            AddPropertyValidation(() => StartDate, () =>
            {
                // A missing start date is reported before the order check, so a blank start shows
                // only the required message.
                if (!StartDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }
                else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
                {
                    // Mirrors the EndDate rule with the roles swapped; a start of 3 June with an
                    // end of 1 June fails on both fields.
                    return "Start date cannot be greater than end date.";
                }

                return null;
            });

            //Additional
            if (!ValidationRules.ContainsKey(GetPropertyName(() => PortageTemplateId)))
            {
                // The key check keeps any rule already registered under this name. Example: with
                // IncludeAllCrew false a whitespace template fails, and with IncludeAllCrew true
                // the same value passes.
                AddPropertyValidation(() => PortageTemplateId, () => 
                (!IncludeAllCrew && string.IsNullOrWhiteSpace(PortageTemplateId)) ? "Portage template cannot be blank." : null);
            }

            if (!ValidationRules.ContainsKey(GetPropertyName(() => PayslipFormat)))
            {
                AddPropertyValidation(() => PayslipFormat, () => 
                (!IncludeAllCrew && string.IsNullOrWhiteSpace(PayslipFormat)) ? "Payslip format cannot be blank." : null);
            }

            if (!ValidationRules.ContainsKey(GetPropertyName(() => AllotmentFileOption)))
            {
                AddPropertyValidation(() => AllotmentFileOption, () => 
                (!IncludeAllCrew && string.IsNullOrWhiteSpace(AllotmentFileOption)) ? "Allotment file option cannot be blank." : null);
            }

            if (!ValidationRules.ContainsKey(GetPropertyName(() => OBSubmissionDay)))
            {
                // Inside the 1-31 range, 0 and 32 fail while 1 and 31 pass; with all crew included
                // any value passes.
                AddPropertyValidation(() => OBSubmissionDay, () => 
                (!IncludeAllCrew && (OBSubmissionDay < 1 || OBSubmissionDay > 31)) ? "OB Submission Day of Month should be between 1-31." : null);
            }

            // Guarded like the rules above. This version reads IncludeAllCrew when evaluated, so
            // it stays correct until OnIncludeAllCrewChanged removes it.
            if (!ValidationRules.ContainsKey(GetPropertyName(() => CompanyId)))
            {
                // Owner is the one field required only with all crew included, the reverse of the
                // portage, payslip, allotment and OB rules above.
                AddPropertyValidation(() => CompanyId, () => 
                (IncludeAllCrew && string.IsNullOrWhiteSpace(CompanyId)) ? "Owner cannot be blank." : null);
            }
        }
        #endregion

        #region Main Operations

        /// <summary>
        /// Saves through the payroll service, passing true as the second argument together with the
        /// caller's cancellation token.
        /// </summary>
        protected override async Task<UpdateResponse<ClientSetUpDetail>> ExecuteSave(ClientSetUpDetail entity, CancellationToken token)
        {
            // Returns the service's response as it comes back.
            return await VMService.DataService.GrossPayrollServiceCoreAPI.SaveClientSetUpDetail(entity, true, token);
        }

        /// <summary>
        /// Detaches every timesheet handler and the direct-crew callback so external subscribers
        /// are released with this model.
        /// </summary>
        public override void Cleanup()
        {
            // Nothing needs detaching when no handler is attached.
            if (TimesheetSelectionChanged != null)
            {
                // GetInvocationList returns a copy, so removing handlers while looping over it
                // does not disturb the loop.
                foreach (EventHandler d in TimesheetSelectionChanged.GetInvocationList())
                {
                    TimesheetSelectionChanged -= d;
                }

                TimesheetSelectionChanged = null;
            }

            if (OnEnableDirectCrewEmploymentChanged != null)
            {
                // Clearing the callback stops a later IncludeAllCrew change from calling the
                // former listener.
                OnEnableDirectCrewEmploymentChanged = null;
            }
        }

        /// <summary>
        /// A public field, so any caller can replace or clear it; it is invoked only when set.
        /// </summary>
        public Action OnEnableDirectCrewEmploymentChanged;

        private string _vesselMasterEmail;
        private string _fundRequestEmail;
        private string _vesselId;
        /// <summary>
        /// Backing field for HasMutipleVessel, assigned by the modify constructor.
        /// </summary>
        private bool _hasMutipleVessel;
        #endregion

        /// <summary>
        /// This value is held only in this view model, not in Entity. The setter has no equality
        /// check and no dirty mark, so every assignment, including the one in
        /// OnIncludeAllCrewChanged, just raises PropertyChanged.
        /// </summary>
        public bool? MutipleVessel
        {
            get
            {
                return _mutipleVessel;
            }
            set
            {
                _mutipleVessel = value;
                RaisePropertyChanged(() => MutipleVessel);
            }
        }

        #endregion

        #region MutipleVessel         
        /// <summary>
        /// Starts as null until something assigns MutipleVessel.
        /// </summary>
        private bool? _mutipleVessel;
        #endregion

        /// <summary>
        /// Plain flag with no equality check; it stays false unless the modify constructor receives
        /// true.
        /// </summary>
        public bool HasMutipleVessel
        {
            get { return _hasMutipleVessel; }
            set
            {
                _hasMutipleVessel = value;
                RaisePropertyChanged(() => HasMutipleVessel);
            }
        }
        /// <summary>
        /// Follows the entity pattern above. CreateValidations registers no rule for it, so its
        /// text is stored as given.
        /// </summary>
        public string VesselMasterEmail
        {
            get { return Entity == null ? default(string) : Entity.VesselMasterEmail; }
            set
            {
                if (Entity != null)
                {
                    // Equals here resolves to object's static Equals, the same null-aware
                    // comparison the other setters call explicitly.
                    if (!Equals(Entity.VesselMasterEmail, value))
                    {
                        Entity.VesselMasterEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMasterEmail);
                }
            }
        }
    }
}
