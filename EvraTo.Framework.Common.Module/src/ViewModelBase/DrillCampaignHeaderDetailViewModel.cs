/*
 * Wraps a DrillCampaignHeaderDetail entity so bindings read and write its fields through
 * properties that pass straight through to the entity, mark the wrapper dirty on a real change and
 * raise change notification. While Entity is null, every wrapped getter returns null and every
 * setter does nothing. RefNo is not stored on the entity: OnInitialised derives it once from
 * CampaignReferenceNumber, DcdId and ReferenceNumber, and the setters shown here do not recompute
 * it when those change.
 */
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// DrillCampaignHeaderDetail View Model
    /// </summary>
    public partial class DrillCampaignHeaderDetailViewModel : BaseEntityWrapper<DrillCampaignHeaderDetail>
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the DcdId field 
        /// </summary>
        public string DcdId
        {
            // Null-conditional read, so a wrapper with no entity yields null rather than throwing.
            get => Entity?.DcdId;
            set
            {
                // With no entity the assignment is dropped silently and no PropertyChanged is
                // raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the same text again neither writes it nor marks the wrapper dirty.
                    if (!object.Equals(Entity.DcdId, value))
                    {
                        Entity.DcdId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bound views re-read it on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => DcdId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the VdcId field 
        /// </summary>
        public string VdcId
        {
            get => Entity?.VdcId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdcId, value))
                    {
                        Entity.VdcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdcId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Title field 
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
        /// Gets or sets the ReferenceNumber field 
        /// </summary>
        public int? ReferenceNumber
        {
            // Lifted from the entity's int?, so a missing entity and a missing number both give
            // null.
            get => Entity?.ReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    // For int?, object.Equals compares the underlying numbers, so 5 replacing 5 is
                    // not a change, while 5 replacing null is.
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
        /// Gets or sets the Group field 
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
        /// Gets or sets the Category field 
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
        /// Gets or sets the SubCategory field 
        /// </summary>
        public string SubCategory
        {
            get => Entity?.SubCategory;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubCategory, value))
                    {
                        Entity.SubCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubCategory);
                }
            }
        }
        /// <summary>
        /// Gets or sets the CampaignReferenceNumber field 
        /// </summary>
        public string CampaignReferenceNumber
        {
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

        #endregion Public Properties

        #region Fields

        /// <summary>
        /// Backing store for RefNo, which has no counterpart on the entity; its setter does not
        /// mark the wrapper dirty.
        /// </summary>
        private string _refNo;
        #endregion
        private void OnInitialised()
        {
            // A whitespace-only CampaignReferenceNumber counts as missing. Examples: "DC-7" gives
            // DC-7; a blank campaign number, blank DcdId and ReferenceNumber 12 give V\12, since
            // the literal holds one backslash; a blank campaign number, DcdId "a1" and null
            // ReferenceNumber give 0, because GetValueOrDefault turns null into 0 and + binds
            // tighter than ?:.
            RefNo = !string.IsNullOrWhiteSpace(CampaignReferenceNumber) ? CampaignReferenceNumber : (string.IsNullOrWhiteSpace(DcdId) ? "V\\" : "") + ReferenceNumber.GetValueOrDefault();
        }

        public string RefNo
        {
            get { return _refNo; }
            set
            {
                // Stored and announced without an equality check, so every assignment notifies
                // listeners.
                _refNo = value;
                RaisePropertyChanged(() => RefNo);
            }
        }
    }
}
