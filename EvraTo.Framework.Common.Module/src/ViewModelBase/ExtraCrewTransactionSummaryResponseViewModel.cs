/*
 * Wraps an ExtraCrewTransactionSummaryResponse entity for binding and exposes each entity field as
 * a property. Each property writes through to the entity, flags the wrapper dirty on a real change
 * and raises a change notification. The wrapper also holds four display values in private fields
 * rather than on the entity: a formatted full name, and a status description, colour and short
 * code. The two constructors that take a navigation context compute these once through
 * OnInitialised, from the name and CrewStatus values present at construction. Later edits to those
 * properties do not recompute them. Dirty tracking and notification come from BaseEntityWrapper.
 */
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExtraCrewTransactionSummaryResponseViewModel : BaseEntityWrapper<ExtraCrewTransactionSummaryResponse>
    {
        #region Constructor   

        /// <summary>
        /// Backing fields for the derived display values set by OnInitialised. They live only on
        /// this wrapper, are never copied to the entity, and setting them never marks the wrapper
        /// dirty.
        /// </summary>
        private string _crewFullName;
        private decimal? _finalBalance;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;

        /// <summary>
        /// Wraps a fresh entity with no navigation context, flagged as new. It does not call
        /// OnInitialised, so CrewFullName, StatusDescription, StatusColour and StatusShortCode keep
        /// their defaults (null for the strings) until they are set directly.
        /// </summary>
        public ExtraCrewTransactionSummaryResponseViewModel()
            : base(new ExtraCrewTransactionSummaryResponse(), null, true)
        {
        }

        /// <summary>
        /// Wraps the given entity, then derives the display values from its name and status fields.
        /// The base constructor runs first, so Entity is already set when OnInitialised reads it.
        /// </summary>
        public ExtraCrewTransactionSummaryResponseViewModel(ExtraCrewTransactionSummaryResponse entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh entity flagged as new and passes isStartMarkingDirty to the base class
        /// along with a further true argument. OnInitialised still runs: if the new entity's name
        /// and status fields are empty, it yields an empty CrewFullName and leaves the status
        /// values unset.
        /// </summary>
        public ExtraCrewTransactionSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ExtraCrewTransactionSummaryResponse(), context, true, isStartMarkingDirty, true)
        {

            OnInitialised();
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Every pass-through property follows this pattern: the getter yields null when there is
        /// no entity, and the setter ignores the write entirely when Entity is null.
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                // Returning here drops a write with no wrapped entity silently, and bound controls
                // receive no notification.
                if (Entity == null) return;
                // Only an actual change marks the wrapper dirty, so assigning CrewId the value it
                // already holds leaves the dirty state as it was.
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }
                // The notification is raised even when the value was unchanged, so listeners see
                // an event for a no-op write too.
                RaisePropertyChanged(() => CrewId);
            }
        }

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewFirstName, value))
                {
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
                if (Entity == null) return;
                if (!Equals(Entity.CrewMiddleName, value))
                {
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
                if (Entity == null) return;
                if (!Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewLastName);
            }
        }

        public string CrewStatus
        {
            get => Entity?.CrewStatus;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewStatus, value))
                {
                    Entity.CrewStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewStatus);
            }
        }

        public string PsnId
        {
            get => Entity?.PsnId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsnId, value))
                {
                    Entity.PsnId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsnId);
            }
        }

        public string PsnName
        {
            get => Entity?.PsnName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsnName, value))
                {
                    Entity.PsnName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsnName);
            }
        }

        /// <summary>
        /// Nullable decimals compare through object Equals on boxed values. Null to null counts as
        /// unchanged, null to 0 is a change that marks the wrapper dirty, and 1.0 to 1.00 compares
        /// equal and does not.
        /// </summary>
        public decimal? PPOValue
        {
            get => Entity?.PPOValue;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PPOValue, value))
                {
                    Entity.PPOValue = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PPOValue);
            }
        }

        public int PsnAttribute
        {
            // Unlike the string properties, this one reads as 0 rather than null when Entity is
            // null, so a bound control cannot tell a missing entity from a real 0.
            get => Entity?.PsnAttribute ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PsnAttribute, value))
                {
                    Entity.PsnAttribute = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PsnAttribute);
            }
        }

        public decimal? total
        {
            get => Entity?.total;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.total, value))
                {
                    Entity.total = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => total);
            }
        }

        public decimal? Earnings
        {
            get => Entity?.Earnings;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Earnings, value))
                {
                    Entity.Earnings = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Earnings);
            }
        }

        public decimal? Deduction
        {
            get => Entity?.Deduction;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Deduction, value))
                {
                    Entity.Deduction = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Deduction);
            }
        }

        public decimal? TotalValue
        {
            get => Entity?.TotalValue;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TotalValue, value))
                {
                    Entity.TotalValue = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalValue);
            }
        }

        public string PECId
        {
            get => Entity?.PECId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PECId, value))
                {
                    Entity.PECId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PECId);
            }
        }

        public decimal? ObDays
        {
            get => Entity?.ObDays;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ObDays, value))
                {
                    Entity.ObDays = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ObDays);
            }
        }

        public decimal? TravelDays
        {
            get => Entity?.TravelDays;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TravelDays, value))
                {
                    Entity.TravelDays = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TravelDays);
            }
        }

        public decimal OTHours
        {
            // Reads as 0 with no entity, following the same convention as PsnAttribute.
            get => Entity?.OTHours ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OTHours, value))
                {
                    Entity.OTHours = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OTHours);
            }
        }

        public bool IsExcluded
        {
            // Reads as false with no entity, so a missing entity looks the same as a row that is
            // not excluded.
            get => Entity?.IsExcluded ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsExcluded, value))
                {
                    Entity.IsExcluded = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsExcluded);
            }
        }

        public string Comments
        {
            get => Entity?.Comments;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Comments, value))
                {
                    Entity.Comments = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Comments);
            }
        }
        public string CrewPCN
        {
            get => Entity?.CrewPCN;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewPCN, value))
                {
                    Entity.CrewPCN = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewPCN);
            }
        }

        public string CrewEttId
        {
            get => Entity?.CrewEttId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewEttId, value))
                {
                    Entity.CrewEttId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewEttId);
            }
        }

        public string PayId
        {
            get => Entity?.PayId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PayId, value))
                {
                    Entity.PayId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayId);
            }
        }

        public string PPHId
        {
            get => Entity?.PPHId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PPHId, value))
                {
                    Entity.PPHId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PPHId);
            }
        }

        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankId);
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankDescription);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankShortCode);
            }
        }
        

        /// <summary>
        /// Nullable int, so unlike PsnAttribute it reads as null both when there is no entity and
        /// when the entity has no sequence number.
        /// </summary>
        public int? RankSequenceNumber
        {
            get => Entity?.RankSequenceNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankSequenceNumber, value))
                {
                    Entity.RankSequenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankSequenceNumber);
            }
        }

        public string NatId
        {
            get => Entity?.NatId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NatId, value))
                {
                    Entity.NatId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NatId);
            }
        }

        public string RankCategory
        {
            get => Entity?.RankCategory;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankCategory, value))
                {
                    Entity.RankCategory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RankCategory);
            }
        }







        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepId, value))
                {
                    Entity.DepId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepId);
            }
        }

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentName, value))
                {
                    Entity.DepartmentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentName);
            }
        }

        public string DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentShortCode, value))
                {
                    Entity.DepartmentShortCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepartmentShortCode);
            }
        }
       

    

        #endregion


        #region Private Methods

        /// <summary>
        /// Derives the four display values from the entity in one pass, and is called by both
        /// context-taking constructors, so it sees the entity as it was when wrapped. Setting these
        /// properties raises notifications but changes neither the entity nor the dirty state.
        /// </summary>
        private void OnInitialised()
        {
            // Builds "Last, First Middle". With CrewLastName "Last", CrewFirstName "First" and
            // CrewMiddleName "Mid" the result is "Last, First Mid". A blank first name falls back
            // to the middle name alone ("Last, Mid"). A null middle name concatenates as empty and
            // leaves a trailing space ("Last, First "). With every part null or blank, the result
            // is an empty string.
            CrewFullName = (string.IsNullOrWhiteSpace(CrewLastName) ? "" : CrewLastName + ", ") + (string.IsNullOrWhiteSpace(CrewFirstName) ? CrewMiddleName : CrewFirstName + " " + CrewMiddleName);

            // A null, empty or whitespace CrewStatus skips all status work, leaving
            // StatusDescription, StatusColour and StatusShortCode at their defaults.
            if (!string.IsNullOrWhiteSpace(CrewStatus))
            {
                // EnumsHelper maps the stored key value to a PayrollStatus member name, which is
                // then parsed into the enum so its description can be read. Enum.Parse throws if
                // that name is null or not a PayrollStatus member, so the constructor fails here
                // before any colour is set.
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus)));
                
                // CrewStatus is compared in turn with each status's key value, and the first match
                // sets both a colour and a short code. A status that matches none of the nine
                // branches gets a description but no colour or short code.
                if (EnumsHelper.GetKeyValue(PayrollStatus.Cancelled).Equals(CrewStatus))
                {
                    StatusColour = KPI.Red;
                    // Each branch pairs one KPI colour with one fixed two-letter literal. Neither
                    // value is written to the entity, so changing one here affects only what this
                    // wrapper displays.
                    StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.Open).Equals(CrewStatus))
                {
                    StatusColour = KPI.Green;
                    StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.DeptComplete).Equals(CrewStatus))
                {
                    StatusColour = KPI.Yellow;
                    StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.CrewPayrollProcessing).Equals(CrewStatus))
                {
                    StatusColour = KPI.Orange;
                    StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.GSCComplete).Equals(CrewStatus))
                {
                    // Green1 here and Blue1 below are separate KPI members from the Green used for
                    // Open and the Blue used for WaitingForSupervisorialApproval.
                    StatusColour = KPI.Green1;
                    StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PaymentSuccessful).Equals(CrewStatus))
                {
                    StatusColour = KPI.Purple;
                    StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.WaitingForSupervisorialApproval).Equals(CrewStatus))
                {
                    StatusColour = KPI.Blue;
                    StatusShortCode = "SM";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.VerifingPayroll).Equals(CrewStatus))
                {
                    StatusColour = KPI.Blue1;
                    StatusShortCode = "VE";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.VesselComplete).Equals(CrewStatus))
                {
                    StatusColour = KPI.Pink;
                    StatusShortCode = "AS";
                }

            }
        }


        #endregion

        /// <summary>
        /// Display-only name built by OnInitialised. Its setter always raises a notification, never
        /// marks the wrapper dirty, and leaves CrewFirstName, CrewMiddleName and CrewLastName
        /// unchanged.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Description of the parsed PayrollStatus; null when CrewStatus was blank or the wrapper
        /// came from the parameterless constructor.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// Colour chosen by the status branches; it keeps its default value when no branch matched.
        /// </summary>
        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        /// <summary>
        /// Two-letter code set in the same branch as StatusColour; null when no branch matched.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }
    }
}
