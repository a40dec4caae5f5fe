/*
 * Exposes each field of an OBCrewDocumentDetails entity as a bindable property that reads from and
 * writes straight through to the Entity wrapped by BaseEntityWrapper. Every getter returns null
 * (false for IsPrimary) when no entity is wrapped, and every setter does nothing in that case. A
 * setter writes the entity and calls AddConditionalIsDirty only when the new value differs. It
 * raises the change notification whenever an entity is present, even for an unchanged value. No
 * property reads another, so they can be set in any order.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// OBCrewDocumentDetailsViewModel ViewModel - provides properties, command and events for view to bind
    /// </summary>
    public class OBCrewDocumentDetailsViewModel : BaseEntityWrapper<OBCrewDocumentDetails>
    {
        public String CrdId
        {
            get
            {
                // With Entity null a binding reads null here rather than throwing, so the view can
                // bind while no entity is wrapped.
                return Entity != null ? Entity.CrdId : null;
            }
            set
            {
                // Without an entity the assigned value is dropped and no notification is sent, so
                // a binding keeps showing null.
                if (Entity != null)
                {
                    // This is the static object.Equals, which counts two nulls as equal and
                    // compares strings by content, so setting "A" over "A" skips the dirty call.
                    if (!Equals(Entity.CrdId, value))
                    {
                        Entity.CrdId = value;
                        // Reached only on a real change, for example null to "X" or "X" to "Y".
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so a binding that pushes back an identical
                    // value still gets a notification.
                    RaisePropertyChanged(() => CrdId);
                }
            }
        }

        public String DocId
        {
            get
            {
                return Entity != null ? Entity.DocId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        public String DocumentGroupName
        {
            get
            {
                return Entity != null ? Entity.DocumentGroupName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentGroupName, value))
                    {
                        Entity.DocumentGroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentGroupName);
                }
            }
        }

        public String DocumentName
        {
            get
            {
                return Entity != null ? Entity.DocumentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        public String DocumentNumber
        {
            get
            {
                return Entity != null ? Entity.DocumentNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentNumber, value))
                    {
                        Entity.DocumentNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentNumber);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no trimming or case change, so "gb" and "GB" count as different
        /// values and the second assignment calls AddConditionalIsDirty.
        /// </summary>
        public String CountryShortCode
        {
            get
            {
                return Entity != null ? Entity.CountryShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryShortCode, value))
                    {
                        Entity.CountryShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryShortCode);
                }
            }
        }

        public DateTime? IssueDate
        {
            get
            {
                // default(DateTime?) is null, so this reads null both when no entity is wrapped
                // and when the entity holds no date, and callers cannot tell the two apart.
                return Entity == null ? default(DateTime?) : Entity.IssueDate;
            }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates null against null is equal, a set date against null is
                    // different, and two set dates compare by ticks, so a change of time of day
                    // alone also counts.
                    if (!Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        public DateTime? ExpiryDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.ExpiryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        public String ApprovedBy
        {
            get
            {
                return Entity != null ? Entity.ApprovedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        Entity.ApprovedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        public String Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public bool IsPrimary
        {
            get
            {
                // A missing entity reads as false, which looks the same as a stored false.
                return Entity != null ? Entity.IsPrimary : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares by value, so
                    // true over true skips the dirty call.
                    if (!Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity is present, whether or not the value changed.
                    RaisePropertyChanged(() => IsPrimary);
                }
            }
        }
    }
}
