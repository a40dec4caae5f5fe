using System;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region InspectionFindingsDefectDetailViewModel - ViewModel
    /// <summary>
    /// The ViewModel class for InspectionFindingsDefectDetailViewModel.
    /// </summary>
    public partial class InspectionFindingsDefectDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Inspections.InspectionFindingsDefectDetail>
    {
        /// <summary>
        /// Sets and gets the InspectionId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string InspectionId
        {
            // Null when no record is wrapped. Every string property in this class follows the same
            // rule.
            get { return this.Entity?.InspectionId; }
            set
            {
                // Writes with no record are dropped silently, with neither dirty marking nor
                // notification.
                if (this.Entity != null)
                {
                    // String comparison is ordinal and case-sensitive. A change only in letter
                    // case, or from null to "", still counts and marks the record dirty.
                    if (!object.Equals(this.Entity.InspectionId, value))
                    {
                        this.Entity.InspectionId = value;
                        // Only reached on a real change, so re-applying values the record already
                        // holds leaves the dirty state untouched.
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so every write while a record exists
                    // notifies, even an equal one.
                    RaisePropertyChanged(() => this.InspectionId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FindingId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string FindingId
        {
            get { return this.Entity?.FindingId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingId, value))
                    {
                        this.Entity.FindingId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VesRefNo property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string VesRefNo
        {
            get { return this.Entity?.VesRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesRefNo, value))
                    {
                        this.Entity.VesRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesRefNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspRefNo property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string InspRefNo
        {
            get { return this.Entity?.InspRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspRefNo, value))
                    {
                        this.Entity.InspRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspRefNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Type property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Type
        {
            get { return this.Entity?.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Description property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Description
        {
            get { return this.Entity?.Description; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DefectNo property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string DefectNo
        {
            get { return this.Entity?.DefectNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectNo, value))
                    {
                        this.Entity.DefectNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefectNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DefectTitle property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string DefectTitle
        {
            get { return this.Entity?.DefectTitle; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectTitle, value))
                    {
                        this.Entity.DefectTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefectTitle);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PlannedFor property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string PlannedFor
        {
            get { return this.Entity?.PlannedFor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlannedFor, value))
                    {
                        this.Entity.PlannedFor = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlannedFor);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DefectStatus property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string DefectStatus
        {
            get { return this.Entity?.DefectStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectStatus, value))
                    {
                        this.Entity.DefectStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefectStatus);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DefectId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string DefectId
        {
            get { return this.Entity?.DefectId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectId, value))
                    {
                        this.Entity.DefectId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefectId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RequisitionId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string RequisitionId
        {
            get { return this.Entity?.RequisitionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequisitionId, value))
                    {
                        this.Entity.RequisitionId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequisitionId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RequisitionCount property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public int RequisitionCount
        {
            // A missing record reads as 0, the same as a stored count of 0.
            get { return this.Entity?.RequisitionCount ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value. Writing 3 over a stored 3 notifies without
                    // marking dirty.
                    if (!object.Equals(this.Entity.RequisitionCount, value))
                    {
                        this.Entity.RequisitionCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequisitionCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AccCode property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string AccCode
        {
            get { return this.Entity?.AccCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccCode, value))
                    {
                        this.Entity.AccCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Priority property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Priority
        {
            get { return this.Entity?.Priority; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Priority, value))
                    {
                        this.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Priority);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public InspectionFindingsDefectDetailViewModel(EvraTo.Contracts.Custom.Inspections.InspectionFindingsDefectDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's record, with false as the third base argument.
        /// </summary>
        public InspectionFindingsDefectDetailViewModel(EvraTo.Contracts.Custom.Inspections.InspectionFindingsDefectDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionFindingsDefectDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates and wraps a new detail record, with true as the third base argument.
        /// </summary>
        public InspectionFindingsDefectDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Inspections.InspectionFindingsDefectDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no record. Reads give defaults and writes are dropped for as long as Entity stays
        /// null.
        /// </summary>
        public InspectionFindingsDefectDetailViewModel()
        {
        }

    }

    #endregion InspectionFindingsDefectDetailViewModel - ViewModel

}
