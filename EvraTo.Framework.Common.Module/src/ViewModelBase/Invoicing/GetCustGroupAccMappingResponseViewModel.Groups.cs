/*
 * Exposes a loaded account mapping's string fields as bindable properties that read from the
 * wrapped entity and write back to it, and adds a list of child rows of the same type. Every
 * entity-backed setter works the same way. With no entity, nothing happens. An unchanged value
 * only raises PropertyChanged. A changed value is written, marks the model dirty and then
 * notifies. The full constructor records a chart id and a company id before calling OnInitialised;
 * the short one wraps a new empty mapping and records neither.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// The group, invoice and period descriptions of an account mapping, and the accounts a group
    /// row holds.
    /// </summary>
    public partial class GetCustGroupAccMappingResponseViewModel
    {
        /// <summary>
        /// Wraps a loaded mapping; chhId restricts the account lookup to one chart and coyId is
        /// passed to every auxiliary request.
        /// </summary>
        public GetCustGroupAccMappingResponseViewModel(GetCustGroupAccMappingResponse entity, INavigationContext context, string chhId, bool isStartMarkingDirty, string coyId)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both ids are assigned before OnInitialised is called, so anything it does with the
            // chart or company can already read them; the short constructor never assigns them.
            _chartHeaderId = chhId;
            _coyId = coyId;

            // Only this constructor calls OnInitialised; a row made through the context-only
            // constructor skips it.
            OnInitialised();
        }

        /// <summary>
        /// A group row over an empty mapping, with no chart or accounting company of its own.
        /// </summary>
        public GetCustGroupAccMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GetCustGroupAccMappingResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public string GroupDesc
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.GroupDesc;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings by ordinal
                    // content. So null to null, or "Ops" to "Ops", writes nothing and leaves the
                    // dirty state alone, while "Ops" to "ops" counts as a change.
                    if (!(Object.Equals(Entity.GroupDesc, value)))
                    {
                        Entity.GroupDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    // Sits outside the change check, so listeners are told of every assignment,
                    // including one that changed nothing.
                    RaisePropertyChanged(() => GroupDesc);
                }
            }
        }

        public string InvDesc
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.InvDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.InvDesc, value)))
                    {
                        Entity.InvDesc = value;
                        // The value is written to the entity before AddConditionalIsDirty runs, so
                        // the entity already holds the new value at that point.
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvDesc);
                }
            }
        }

        public string PeriodDesc
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.PeriodDesc;
            }
            set
            {
                // A write made while no entity is wrapped is dropped with no notification, so a
                // bound control is not told about it.
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.PeriodDesc, value)))
                    {
                        Entity.PeriodDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PeriodDesc);
                }
            }
        }

        /// <summary>
        /// IndirectCustCmpId, IndirectCustCoyId and IndirectCustCmpName are independent entity
        /// fields: setting one neither updates the others nor raises their PropertyChanged, so
        /// keeping them in step is up to the caller.
        /// </summary>
        public string IndirectCustCmpId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.IndirectCustCmpId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IndirectCustCmpId, value)))
                    {
                        Entity.IndirectCustCmpId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndirectCustCmpId);
                }
            }
        }

        public string IndirectCustCoyId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.IndirectCustCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IndirectCustCoyId, value)))
                    {
                        Entity.IndirectCustCoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndirectCustCoyId);
                }
            }
        }

        public string IndirectCustCmpName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.IndirectCustCmpName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.IndirectCustCmpName, value)))
                    {
                        Entity.IndirectCustCmpName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndirectCustCmpName);
                }
            }
        }

        /// <summary>
        /// Null and the empty string differ under Object.Equals, so changing LineCurr from null to
        /// "" marks the model dirty.
        /// </summary>
        public string LineCurr
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.LineCurr;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.LineCurr, value)))
                    {
                        Entity.LineCurr = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LineCurr);
                }
            }
        }

        /// <summary>
        /// No check ties GchId to GcdId; either can be set alone, and each raises only its own
        /// PropertyChanged.
        /// </summary>
        public string GchId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.GchId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.GchId, value)))
                    {
                        Entity.GchId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GchId);
                }
            }
        }

        public string GcdId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.GcdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.GcdId, value)))
                    {
                        Entity.GcdId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GcdId);
                }
            }
        }

        /// <summary>
        /// The accounts of a group row.
        /// </summary>
        public List<GetCustGroupAccMappingResponseViewModel> AccountList
        {
            get { return _accountList; }
            // The list lives in a view-model field, not on Entity, so it is not part of the
            // wrapped mapping. Adding to it in place raises no PropertyChanged; only assigning a
            // different list through this setter can.
            set { Set(() => AccountList, ref _accountList, value); }
        }
    }
}
