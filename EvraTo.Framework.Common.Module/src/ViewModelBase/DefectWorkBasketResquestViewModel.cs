/*
 * Exposes the fields of a wrapped request entity as properties that raise change notifications: a
 * vessel, a date range, system-area and component identifiers, and a set of yes/no and optional
 * choices. Every property follows one pattern: the getter reads straight from Entity and the
 * setter writes back to it, calling AddConditionalIsDirty only when the value really changes. No
 * property reads or changes another, so they can be set in any order, and none checks its value
 * against the others. With no entity, getters return null or false and setters do nothing.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using ViewModel;
    using System;

    /// <summary>
    /// Keeps no field of its own; every value is read from and written to Entity.
    /// </summary>
    public class DefectWorkBasketResquestViewModel : BaseEntityWrapper<Contracts.Custom.DefectManager.DefectWorkBasketResquest>
    {
        /// <summary>
        /// The wrapper keeps no copy, so a change made directly on the entity shows here on the
        /// next read, though no notification is raised for it.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }

            set
            {
                // A missing entity makes the setter a silent no-op: the value is lost and no
                // notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals on strings compares ordinally and case-sensitively, so
                    // assigning the same identifier skips the dirty call, while changing only the
                    // letter case still counts as a change.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// FromDate and ToDate are stored separately; neither setter compares one with the other,
        /// so either may be set first and their order is kept exactly as given.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this.Entity?.FromDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Nullable dates are compared by value, time of day included: clearing a set
                    // date to null differs and triggers the dirty call, while null to null does
                    // not.
                    if (!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return this.Entity?.ToDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// TopSystemAreaId, SystemAreaId and ComponentId are three independent strings; setting one
        /// neither clears nor checks the others.
        /// </summary>
        public string TopSystemAreaId
        {
            get
            {
                return this.Entity?.TopSystemAreaId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TopSystemAreaId, value))
                    {
                        this.Entity.TopSystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TopSystemAreaId);
                }
            }
        }

        public string SystemAreaId
        {
            get
            {
                return this.Entity?.SystemAreaId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SystemAreaId, value))
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }

        public string ComponentId
        {
            get
            {
                return this.Entity?.ComponentId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ComponentId, value))
                    {
                        this.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }

        /// <summary>
        /// The boolean getters use &amp;&amp; so a missing entity reads as false, which cannot be
        /// told apart from an entity whose flag is false.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return this.Entity != null && this.Entity.IsOverdue;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Comparing the boxed bools means only a true/false flip reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.IsOverdue, value))
                    {
                        this.Entity.IsOverdue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOverdue);
                }
            }
        }

        /// <summary>
        /// IsDue and IsOverdue are separate flags; nothing here stops both being true at once or
        /// clears one when the other is set.
        /// </summary>
        public bool IsDue
        {
            get
            {
                return this.Entity != null && this.Entity.IsDue;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDue, value))
                    {
                        this.Entity.IsDue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDue);
                }
            }
        }

        public bool AddedInDamageForm
        {
            get
            {
                return this.Entity != null && this.Entity.AddedInDamageForm;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AddedInDamageForm, value))
                    {
                        this.Entity.AddedInDamageForm = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AddedInDamageForm);
                }
            }
        }

        public bool IsOffHire
        {
            get
            {
                return this.Entity != null && this.Entity.IsOffHire;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOffHire, value))
                    {
                        this.Entity.IsOffHire = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsOffHire);
                }
            }
        }

        /// <summary>
        /// Stored on its own and not tied to IsDefectCreatedOnCriticalComponent below; each flag
        /// must be set separately.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return this.Entity != null && this.Entity.IsCritical;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        public bool GuaranteeClaimRequired
        {
            get
            {
                return this.Entity != null && this.Entity.GuaranteeClaimRequired;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GuaranteeClaimRequired, value))
                    {
                        this.Entity.GuaranteeClaimRequired = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.GuaranteeClaimRequired);
                }
            }
        }

        /// <summary>
        /// No length or content rule applies here; whatever string is assigned, null included, is
        /// stored.
        /// </summary>
        public string Title
        {
            get
            {
                return this.Entity?.Title;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        /// <summary>
        /// Assigning false when the flag is already false raises a notification but skips the dirty
        /// call.
        /// </summary>
        public bool IsShowAllDefect
        {
            get
            {
                return this.Entity != null && this.Entity.IsShowAllDefect;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsShowAllDefect, value))
                    {
                        this.Entity.IsShowAllDefect = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsShowAllDefect);
                }
            }
        }

        /// <summary>
        /// Stored as a string, so leading zeros or spaces are kept and make values unequal: "007"
        /// and "7" count as different and trigger the dirty call.
        /// </summary>
        public string DefectNumber
        {
            get
            {
                return this.Entity?.DefectNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefectNumber, value))
                    {
                        this.Entity.DefectNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }

        /// <summary>
        /// Unlike the plain flags, this one is nullable and has three states; with no entity it
        /// reads as null, not false.
        /// </summary>
        public bool? IsSelectAllStatus
        {
            get
            {
                return this.Entity?.IsSelectAllStatus;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals tells null from false, so moving from null to false triggers
                    // the dirty call.
                    if (!object.Equals(this.Entity.IsSelectAllStatus, value))
                    {
                        this.Entity.IsSelectAllStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsSelectAllStatus);
                }
            }
        }

        /// <summary>
        /// Nullable enum: null stays distinct from every member, and the getter returns null when
        /// there is no entity.
        /// </summary>
        public DefectPlanningFilter? PlanningFilter
        {
            get
            {
                return this.Entity?.PlanningFilter;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningFilter, value))
                    {
                        this.Entity.PlanningFilter = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlanningFilter);
                }
            }
        }
        public bool IsDefectCreatedOnCriticalComponent
        {
            get
            {
                return this.Entity != null && this.Entity.IsDefectCreatedOnCriticalComponent;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDefectCreatedOnCriticalComponent, value))
                    {
                        this.Entity.IsDefectCreatedOnCriticalComponent = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDefectCreatedOnCriticalComponent);
                }
            }
        }
        public bool IsShowOpenCoc
        {
            get
            {
                return this.Entity != null && this.Entity.IsShowOpenCoc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsShowOpenCoc, value))
                    {
                        this.Entity.IsShowOpenCoc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsShowOpenCoc);
                }
            }
        }
        /// <summary>
        /// Like IsShowAllDefect and IsShowOpenCoc, an independent flag; setting one leaves the
        /// others untouched.
        /// </summary>
        public bool IsShowRescheduledDefects
        {
            get
            {
                return this.Entity != null && this.Entity.IsShowRescheduledDefects;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsShowRescheduledDefects, value))
                    {
                        this.Entity.IsShowRescheduledDefects = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsShowRescheduledDefects);
                }
            }
        }
        /// <summary>
        /// Separate from the FromDate and ToDate pair and not checked against either of them.
        /// </summary>
        public DateTime? NewReportedDate
        {
            get
            {
                return this.Entity?.NewReportedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewReportedDate, value))
                    {
                        this.Entity.NewReportedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NewReportedDate);
                }
            }
        }
    }
}
