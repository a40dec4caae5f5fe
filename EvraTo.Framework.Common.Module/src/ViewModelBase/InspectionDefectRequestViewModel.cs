/*
 * Wraps an inspection defect request for data binding, exposing its InspectionId, FindingId and
 * VesselId as properties that read from and write through to the wrapped entity. Each setter
 * changes the entity and calls AddConditionalIsDirty only when the new value differs, then raises
 * PropertyChanged. Constructors either wrap an entity handed in or create a fresh one, and those
 * that omit isStartMarkingDirty pass true for it.
 */
using System;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region InspectionDefectRequestViewModel - ViewModel
    /// <summary>
    /// The ViewModel class for InspectionDefectRequestViewModel.
    /// </summary>
    public class InspectionDefectRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Inspections.InspectionDefectRequest>
    {
        /// <summary>
        /// Sets and gets the InspectionId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string InspectionId
        {
            // With no entity the getter yields null instead of throwing, so reading this property
            // never fails on a missing entity.
            get { return this.Entity?.InspectionId; }
            set
            {
                // Without an entity the assignment is dropped and no PropertyChanged is raised.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning "A" over "A" leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.InspectionId, value))
                    {
                        this.Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views are notified on
                    // every assignment while an entity is present.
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
        /// Sets and gets the VesselId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public InspectionDefectRequestViewModel(EvraTo.Contracts.Custom.Inspections.InspectionDefectRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that builds its own
        /// entity passes true.
        /// </summary>
        public InspectionDefectRequestViewModel(EvraTo.Contracts.Custom.Inspections.InspectionDefectRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionDefectRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new empty request for the wrapper to hold.
        /// </summary>
        public InspectionDefectRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Inspections.InspectionDefectRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionDefectRequestViewModel()
        {
        }

    }

    #endregion InspectionDefectRequestViewModel - ViewModel

}
