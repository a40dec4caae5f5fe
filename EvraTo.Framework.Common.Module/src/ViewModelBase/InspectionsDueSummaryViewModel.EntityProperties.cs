/*
 * Presents an InspectionsDueSummary entity as bindable properties, each getter reading one of the
 * entity's fields and each setter writing back to it. Getters give null or 0 while no entity is
 * held, and setters then ignore the value. A setter that gets a value different from the stored
 * one writes it and calls AddConditionalIsDirty. It raises the property's change notification
 * whenever an entity exists, changed or not. Constructors either wrap a supplied entity or create
 * a new InspectionsDueSummary, and pass isStartMarkingDirty to the base with true as the default.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionsDueSummaryViewModel : BaseEntityWrapper<InspectionsDueSummary>
    {
        #region Properties

            public System.String InspectionTypeId
            {
                get { return (this.Entity != null ? this.Entity.InspectionTypeId : null); }
                set
                {
                    // With no entity, the value is discarded and no notification fires.
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.InspectionTypeId, value))
                        {
                            this.Entity.InspectionTypeId = value;
                            this.AddConditionalIsDirty();
                        }
                        // Raised even when the value was equal, so listeners refresh without
                        // AddConditionalIsDirty being called.
                        this.RaisePropertyChanged(() => this.InspectionTypeId);
                    }
                }
            }


            public System.String InspectionType
            {
                get { return (this.Entity != null ? this.Entity.InspectionType : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.InspectionType, value))
                        {
                            this.Entity.InspectionType = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.InspectionType);
                    }
                }
            }


            public System.String VesselId
            {
                get { return (this.Entity != null ? this.Entity.VesselId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VesselId, value))
                        {
                            this.Entity.VesselId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VesselId);
                    }
                }
            }


            public System.String LastOccurranceInspectionId
            {
                get { return (this.Entity != null ? this.Entity.LastOccurranceInspectionId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.LastOccurranceInspectionId, value))
                        {
                            this.Entity.LastOccurranceInspectionId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.LastOccurranceInspectionId);
                    }
                }
            }


            public System.Int32 InspectionInterval
            {
                // Returns 0 when no entity is held, the same as a stored interval of 0.
                get { return (this.Entity != null ? this.Entity.InspectionInterval : default(System.Int32)); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Values are boxed and compared numerically: with 30 stored, assigning 30
                        // only notifies, while assigning 45 stores 45, calls
                        // AddConditionalIsDirty, then notifies.
                        if (!object.Equals(this.Entity.InspectionInterval, value))
                        {
                            this.Entity.InspectionInterval = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.InspectionInterval);
                    }
                }
            }
        #endregion Properties

        #region Constructors

            /// <summary>
            /// Chains with isStartMarkingDirty set to true.
            /// </summary>
            public InspectionsDueSummaryViewModel(InspectionsDueSummary entity, INavigationContext context) : this(entity, context, true)
            {
            }

            public InspectionsDueSummaryViewModel(InspectionsDueSummary entity, INavigationContext context,
                bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
            }

            public InspectionsDueSummaryViewModel(INavigationContext context) : this(context, true)
            {
            }

            /// <summary>
            /// Supplies a new InspectionsDueSummary and passes true as the third base argument,
            /// where the constructor that takes an entity passes false.
            /// </summary>
            public InspectionsDueSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new InspectionsDueSummary(), context, true, isStartMarkingDirty, true)
            {
            }

            /// <summary>
            /// Only the base default constructor runs; the null checks keep every property usable
            /// if no entity ends up attached.
            /// </summary>
            public InspectionsDueSummaryViewModel()
            {
            }
        #endregion Constructors
    }
}
