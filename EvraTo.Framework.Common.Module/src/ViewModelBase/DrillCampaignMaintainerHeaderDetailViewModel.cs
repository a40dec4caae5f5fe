/*
 * Exposes a DrillCampaignMaintainerHeaderDetail entity to bindings through pass-through
 * properties. These write to the entity, mark the wrapper dirty only when the stored value
 * actually differs, and raise change notification whenever an entity is present. Two values live
 * only on the wrapper: ReferenceNumberValue, a display reference, and StatusColor, a KPI colour.
 * OnInitialised sets both once from the entity-backed properties, so they reflect the entity as it
 * was at that moment, and the setters shown here do not refresh them.
 */
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignMaintainerHeaderDetailViewModel : BaseEntityWrapper<DrillCampaignMaintainerHeaderDetail>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the dcd Id field 
        /// </summary>
        public string DcdId
        {
            // Returns null when no entity is wrapped; nothing is created on demand.
            get => Entity?.DcdId;
            set
            {
                // Because of the null guard, a value assigned before an entity is attached is lost
                // rather than buffered.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DcdId, value))
                    {
                        Entity.DcdId = value;
                        // Marks the wrapper dirty through the base class, after the entity already
                        // holds the new value.
                        AddConditionalIsDirty();
                    }

                    // Notification sits outside the equality check, so listeners hear about every
                    // assignment, whether the value changed or not.
                    RaisePropertyChanged(() => DcdId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the title field 
        /// </summary>
        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference number field 
        /// </summary>
        public int? ReferenceNumber
        {
            get => Entity?.ReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    // Comparing int? with object.Equals: null to null and 3 to 3 are equal, null
                    // to 3 is not, so only the last case marks the wrapper dirty.
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the campaign reference number field 
        /// </summary>
        public string CampaignReferenceNumber
        {
            // Nullable string; OnInitialised falls back to it for ReferenceNumberValue when
            // ReferenceNumber is null.
            get => Entity?.CampaignReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CampaignReferenceNumber, value))
                    {
                        Entity.CampaignReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CampaignReferenceNumber);
                }
            }
        }


        /// <summary>
        /// Gets or sets the group field 
        /// </summary>
        public string Group
        {
            get => Entity?.Group;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Group, value))
                    {
                        Entity.Group = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Group);
                }
            }
        }

        /// <summary>
        /// Gets or sets the category field 
        /// </summary>
        public string Category
        {
            get => Entity?.Category;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// Gets or sets the subcategory field 
        /// </summary>
        public string Subcategory
        {
            get => Entity?.Subcategory;
            set
            {
                if (Entity != null)
                {
                    // Same compare-then-write pattern as the other entity-backed setters; a null
                    // stored value and a null assignment count as equal.
                    if (!object.Equals(Entity.Subcategory, value))
                    {
                        Entity.Subcategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Subcategory);
                }
            }
        }

        /// <summary>
        /// Gets or sets the responsibility field 
        /// </summary>
        public string Responsibility
        {
            get => Entity?.Responsibility;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval value field 
        /// </summary>
        public int? IntervalValue
        {
            // Returns null both when the entity is missing and when it has no interval.
            get => Entity?.IntervalValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval type short code field 
        /// </summary>
        public string IntervalTypeShortCode
        {
            get => Entity?.IntervalTypeShortCode;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings is an ordinal, case-sensitive comparison, so
                    // changing only the letter case counts as a change and marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval type description field 
        /// </summary>
        public string IntervalTypeDescription
        {
            get => Entity?.IntervalTypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeDescription, value))
                    {
                        Entity.IntervalTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IntervalTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status field 
        /// </summary>
        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        // Status text is stored separately from StatusId; writing one does not
                        // change the other, and neither recomputes StatusColor.
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the is standing field 
        /// </summary>
        public bool IsStanding
        {
            // Non-nullable bool, so a missing entity reads as false, the same as an entity whose
            // flag is false.
            get => Entity != null && Entity.IsStanding;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools but still compares them by value, so true
                    // over true is not a change.
                    if (!object.Equals(Entity.IsStanding, value))
                    {
                        Entity.IsStanding = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsStanding);
                }
            }
        }
        /// <summary>
        /// Gets or sets the rank short code field
        /// </summary>
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the status id field
        /// </summary>
        public string StatusId
        {
            // Raw status key that OnInitialised compares against the DrillCampaignStatus keys to
            // choose StatusColor.
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        #endregion Public Properties

        #region Fields

        /// <summary>
        /// Backing store for ReferenceNumberValue, a display value that is not written back to the
        /// entity.
        /// </summary>
        private string _referenceNumberValue;

        #endregion Fields

        #region Methods
        #region System Generated 

        /// <summary>
        /// Executes while Initializing The Drill Campaign Header
        /// </summary>
        private void OnInitialised()
        {
            // Prefers the numeric ReferenceNumber as text, so 42 gives "42"; a null
            // ReferenceNumber falls back to CampaignReferenceNumber, which may itself be null.
            ReferenceNumberValue = ReferenceNumber.HasValue && !string.IsNullOrWhiteSpace(ReferenceNumber.ToString()) ? ReferenceNumber.ToString() : CampaignReferenceNumber;
            // Each branch compares StatusId with == against the key EnumsHelper returns for one
            // status: draft maps to green, pending approval to amber and rejected to red. The
            // first match wins, and a StatusId that matches none of the three leaves StatusColor
            // at whatever it already held.
            if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DrillCampaignStatus.Draft))
            {
                StatusColor = KPI.Green;
            }
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DrillCampaignStatus.PendingApproval))
            {
                StatusColor = KPI.Amber;
            }
            else if (StatusId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(DrillCampaignStatus.Rejected))
            {
                StatusColor = KPI.Red;
            }
        }
        #endregion System Generated
        #endregion Methods
        #region Custom

        /// <summary>
        /// Backing field for StatusColor; it has no entity counterpart, and its setter does not
        /// mark the wrapper dirty.
        /// </summary>
        private KPI _statusColor;
        #endregion Custom

        public string ReferenceNumberValue
        {
            get { return _referenceNumberValue; }
            set
            {
                // Assigned and announced unconditionally; unlike the entity-backed setters, there
                // is no equality check here.
                _referenceNumberValue = value;
                RaisePropertyChanged(() => ReferenceNumberValue);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                // Likewise notifies on every assignment, including one that repeats the same
                // colour.
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }
    }
}
