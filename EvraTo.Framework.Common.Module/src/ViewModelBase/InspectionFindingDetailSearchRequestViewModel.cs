using System;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region InspectionFindingDetailSearchRequestViewModel - ViewModel
    /// <summary>
    /// The ViewModel class for InspectionFindingDetailSearchRequestViewModel.
    /// </summary>
    public class InspectionFindingDetailSearchRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchRequest>
    {
        /// <summary>
        /// Sets and gets the VesselId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string VesselId
        {
            // A missing record reads as null, which looks the same here as an unset filter.
            get { return this.Entity?.VesselId; }
            set
            {
                // With no record the value is discarded and PropertyChanged is not raised.
                if (this.Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive, so "x" over "X", or
                    // "" over null, marks the record dirty.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Fires even when the value was equal, letting bound controls refresh to the
                    // stored value.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FindingTypeId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string FindingTypeId
        {
            get { return this.Entity?.FindingTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingTypeId, value))
                    {
                        this.Entity.FindingTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingTypeId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspectionId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string InspectionId
        {
            get { return this.Entity?.InspectionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionId, value))
                    {
                        this.Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionId);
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
        /// Sets and gets the ChapterRefNo property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string ChapterRefNo
        {
            get { return this.Entity?.ChapterRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChapterRefNo, value))
                    {
                        this.Entity.ChapterRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChapterRefNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsFetchClearedFindings property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool IsFetchClearedFindings
        {
            // A missing record reads as false, which looks the same as choosing not to fetch
            // cleared findings.
            get { return this.Entity?.IsFetchClearedFindings ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value. Setting the state already held notifies but
                    // marks nothing dirty.
                    if (!object.Equals(this.Entity.IsFetchClearedFindings, value))
                    {
                        this.Entity.IsFetchClearedFindings = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFetchClearedFindings);
                }
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public InspectionFindingDetailSearchRequestViewModel(EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied record, passing false as the third base argument.
        /// </summary>
        public InspectionFindingDetailSearchRequestViewModel(EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionFindingDetailSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created request, passing true as the third base argument.
        /// </summary>
        public InspectionFindingDetailSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no record. How reads and writes behave follows whatever Entity the base class
        /// leaves.
        /// </summary>
        public InspectionFindingDetailSearchRequestViewModel()
        {
        }

    }

    #endregion InspectionFindingDetailSearchRequestViewModel - ViewModel

}
