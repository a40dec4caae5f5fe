using System;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region InspectionComponentSearchRequestViewModel - ViewModel
    /// <summary>
    /// The ViewModel class for InspectionComponentSearchRequestViewModel.
    /// </summary>
    public class InspectionComponentSearchRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.InspectionComponent.InspectionComponentSearchRequest>
    {
        /// <summary>
        /// Sets and gets the VesselId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string VesselId
        {
            // With no wrapped record this reads as null, so a blank field on screen can mean
            // either an empty filter or no record at all.
            get { return this.Entity?.VesselId; }
            set
            {
                // Without a record the write is dropped with no error and no notification, so the
                // screen keeps showing the getter's default.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value, ordinal and case-sensitive. "A" to
                    // "a" counts as a change, and so does null to "".
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // Dirty marking happens only inside this branch, so assigning the value
                        // already held leaves the record's dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Raised on every write while a record exists, even an equal one, so bound
                    // controls re-read the value. The expression form takes the name from the
                    // property itself, so a rename keeps it in step.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SectionId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string SectionId
        {
            get { return this.Entity?.SectionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SectionId, value))
                    {
                        this.Entity.SectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SectionId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ComponentName property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string ComponentName
        {
            get { return this.Entity?.ComponentName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentName, value))
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsCritical property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public int IsCritical
        {
            // A missing record reads as 0, the same as a stored 0, so the value alone can't tell
            // the two apart.
            get { return this.Entity?.IsCritical ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value. Setting 1 over a stored 1 marks
                    // nothing dirty but still notifies.
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ClassCode property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string ClassCode
        {
            get { return this.Entity?.ClassCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassCode, value))
                    {
                        this.Entity.ClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClassCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DesignerId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string DesignerId
        {
            get { return this.Entity?.DesignerId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DesignerId, value))
                    {
                        this.Entity.DesignerId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DesignerId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the MakerId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string MakerId
        {
            get { return this.Entity?.MakerId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MakerId, value))
                    {
                        this.Entity.MakerId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ModelId property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string ModelId
        {
            get { return this.Entity?.ModelId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModelId, value))
                    {
                        this.Entity.ModelId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ModelId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AlternativeNumber property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string AlternativeNumber
        {
            get { return this.Entity?.AlternativeNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AlternativeNumber, value))
                    {
                        this.Entity.AlternativeNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AlternativeNumber);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OnlyWithClassCode property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public int OnlyWithClassCode
        {
            get { return this.Entity?.OnlyWithClassCode ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnlyWithClassCode, value))
                    {
                        this.Entity.OnlyWithClassCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OnlyWithClassCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SearchAcrossVessel property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool SearchAcrossVessel
        {
            // A missing record reads as false, the same as a stored false.
            get { return this.Entity?.SearchAcrossVessel ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SearchAcrossVessel, value))
                    {
                        this.Entity.SearchAcrossVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SearchAcrossVessel);
                }
            }
        }

        /// <summary>
        /// Shorthand for wrapping the given record with isStartMarkingDirty set to true.
        /// </summary>
        public InspectionComponentSearchRequestViewModel(EvraTo.Contracts.Custom.InspectionComponent.InspectionComponentSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a record the caller supplies and passes false as the third base argument. The
        /// constructor that creates its own record passes true there instead.
        /// </summary>
        public InspectionComponentSearchRequestViewModel(EvraTo.Contracts.Custom.InspectionComponent.InspectionComponentSearchRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionComponentSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds and wraps a new request, passing true as the third base argument, where the
        /// record-taking constructors pass false.
        /// </summary>
        public InspectionComponentSearchRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.InspectionComponent.InspectionComponentSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no record itself. Whatever the base class leaves in Entity decides whether reads
        /// give defaults and writes are dropped.
        /// </summary>
        public InspectionComponentSearchRequestViewModel()
        {
        }

    }

    #endregion InspectionComponentSearchRequestViewModel - ViewModel

}
