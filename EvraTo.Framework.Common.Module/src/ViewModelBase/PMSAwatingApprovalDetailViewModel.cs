/*
 * Wraps an awaiting-approval detail record for display, passing each data property through to the
 * wrapped Entity and adding a derived day count. Entity-backed setters ignore writes when no
 * entity is present. They store the value and call AddConditionalIsDirty only on a real change,
 * and raise a notification whenever an entity exists. The entity-taking constructor computes
 * LastCounterUpdateDays once from LastCounterUpdateDate. Later changes to that date do not
 * recompute it, and the parameterless constructor skips the computation, leaving the count at
 * zero.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for PMSAwatingApprovalDetail
    /// </summary>
    public partial class PMSAwatingApprovalDetailViewModel
        : BaseEntityWrapper<PMSAwatingApprovalDetail>
    {
        /// <summary>
        /// Builds a wrapper without running OnInitialised, so LastCounterUpdateDays stays 0.
        /// </summary>
        public PMSAwatingApprovalDetailViewModel()
        {
        }

        public PMSAwatingApprovalDetailViewModel(PMSAwatingApprovalDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has been given the entity, because it reads
            // LastCounterUpdateDate through the Entity-backed getter.
            OnInitialised();
        }

        /// <summary>
        /// Gets or sets VesselId
        /// </summary>		
        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Gets or sets GroupHeader
        /// </summary>		
        public string GroupHeader
        {
            get { return (Entity != null) ? Entity.GroupHeader : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupHeader, value))
                    {
                        Entity.GroupHeader = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupHeader);
                }
            }
        }
        /// <summary>
        /// Gets or sets Header
        /// </summary>		
        public string Header
        {
            get { return (Entity != null) ? Entity.Header : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Header, value))
                    {
                        Entity.Header = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Header);
                }
            }
        }
        /// <summary>
        /// Gets or sets Label
        /// </summary>		
        public string Label
        {
            get { return (Entity != null) ? Entity.Label : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Label, value))
                    {
                        Entity.Label = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Label);
                }
            }
        }
        /// <summary>
        /// Gets or sets LastCounterUpdateDate
        /// </summary>		
        public Nullable<DateTime> LastCounterUpdateDate
        {
            // Read by OnInitialised at construction only; setting it later leaves
            // LastCounterUpdateDays unchanged.
            get { return (Entity != null) ? Entity.LastCounterUpdateDate : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on a nullable DateTime compares the full value including time,
                    // so a different time on the same day still counts as a change and marks
                    // dirty.
                    if (!object.Equals(Entity.LastCounterUpdateDate, value))
                    {
                        Entity.LastCounterUpdateDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastCounterUpdateDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets RecordCount
        /// </summary>		
        public Nullable<int> RecordCount
        {
            get { return (Entity != null) ? Entity.RecordCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordCount, value))
                    {
                        Entity.RecordCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RecordCount);
                }
            }
        }
        /// <summary>
        /// Gets or sets Category
        /// </summary>		
        public string Category
        {
            get { return (Entity != null) ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Category);
                }
            }
        }
        /// <summary>
        /// Gets or sets IsVesselData
        /// </summary>		
        public bool IsVesselData
        {
            // False when no entity is wrapped.
            get { return (Entity != null) ? Entity.IsVesselData : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselData, value))
                    {
                        Entity.IsVesselData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVesselData);
                }
            }
        }
        /// <summary>
        /// Gets or sets SortIndex
        /// </summary>		
        public Nullable<int> SortIndex
        {
            get { return (Entity != null) ? Entity.SortIndex : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortIndex);
                }
            }
        }
        /// <summary>
        /// Derived value, not stored on the entity; it stays 0 when no date is present or when the
        /// parameterless constructor was used.
        /// </summary>
        private int _lastCounterUpdateDays;
        private void OnInitialised()
        {
            // With no date the count is left at its default of 0, which reads the same as an
            // update made today.
            if (LastCounterUpdateDate.HasValue)
            {
                // Both sides are cut to midnight, so the span is a whole number of days and the
                // conversion loses nothing. For example, today minus a date three calendar days
                // back gives 3 whatever the times were, and a future date gives a negative number.
                // DateTime.Now uses local time.
                LastCounterUpdateDays = Convert.ToInt32((DateTime.Now.Date - LastCounterUpdateDate.Value.Date).TotalDays);
            }
        }


        public int LastCounterUpdateDays
        {
            get { return _lastCounterUpdateDays; }
            set
            {
                // No equality check, so every assignment notifies; there is no dirty marking
                // because the value is not part of the entity.
                _lastCounterUpdateDays = value;
                RaisePropertyChanged(() => LastCounterUpdateDays);
            }
        }
    }
}
