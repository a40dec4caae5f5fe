/*
 * Wraps a freshly built close request entity so a screen can bind to its ten fields. Each getter
 * returns null when no entity is held, and each setter ignores writes in that case. An accepted
 * write first passes through a ref changing hook. It then compares the result with the stored
 * value by object.Equals. Only on a difference does it store the value, call AddConditionalIsDirty
 * and run the changed hook; the property-changed notification follows in both branches. The
 * constructor hands the new entity to the base class before the creation hooks run.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Windows;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    ///<summary> 
    ///CloseOfficeHazOccRequestViewModel
    ///</summary> 
    public partial class CloseOfficeHazOccRequestViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.CloseOfficeHazOccRequest>
    {
        /// <summary>
        /// Same pattern as the permit model: writes without an entity are ignored, equal values are
        /// not counted as edits, and notification fires on every accepted write.
        /// </summary>
        public string VesselId
        {
            // Reading through the null check lets bindings query the property while Entity is null
            // and get null instead of an exception.
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    // The changing hook may rewrite the incoming value by ref, so the stored value
                    // can differ from what the screen sent.
                    this.OnVesselIdChanging(ref value);
                    // object.Equals tolerates null on either side. With null stored, sending ""
                    // counts as an edit and sending null does not; with "a" stored, sending "a"
                    // again leaves the entity untouched.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        // The store happens before AddConditionalIsDirty and the changed hook, so
                        // both already see the new value on the entity.
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }

                    // The notification sits outside the equality check. A changing hook may turn
                    // the screen's value back into the stored one, and the binding is still
                    // refreshed to show what the entity actually holds.
                    this.RaisePropertyChanged(()=>VesselId);
                }
            }
        }

        public string ImrId
        {
            get { return this.Entity != null ? this.Entity.ImrId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    // The comparison below uses the value after this hook. A hook that maps the
                    // input to the current ImrId therefore suppresses both the store and the dirty
                    // marking.
                    this.OnImrIdChanging(ref value);
                    if (!object.Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                        this.OnImrIdChanged();
                    }

                    this.RaisePropertyChanged(()=>ImrId);
                }
            }
        }

        public string FleetManagerId
        {
            get { return this.Entity != null ? this.Entity.FleetManagerId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnFleetManagerIdChanging(ref value);
                    // String equality here is by content and case-sensitive, so replacing "abc"
                    // with "ABC" is treated as a real change.
                    if (!object.Equals(this.Entity.FleetManagerId, value))
                    {
                        this.Entity.FleetManagerId = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetManagerIdChanged();
                    }

                    this.RaisePropertyChanged(()=>FleetManagerId);
                }
            }
        }

        public string FleetManagerComments
        {
            get { return this.Entity != null ? this.Entity.FleetManagerComments : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnFleetManagerCommentsChanging(ref value);
                    // Free-text comments are compared exactly. "ok" replaced by "ok " differs by
                    // the trailing space and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.FleetManagerComments, value))
                    {
                        this.Entity.FleetManagerComments = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetManagerCommentsChanged();
                    }

                    this.RaisePropertyChanged(()=>FleetManagerComments);
                }
            }
        }

        /// <summary>
        /// Each manager's completion date is stored apart from their comments; setting one does not
        /// set or require the other.
        /// </summary>
        public DateTime? FleetManagerCompletionDate
        {
            get { return this.Entity != null ? this.Entity.FleetManagerCompletionDate : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnFleetManagerCompletionDateChanging(ref value);
                    // DateTime equality compares ticks, so a time-of-day part matters. The same
                    // day at midnight and at noon counts as a change.
                    if (!object.Equals(this.Entity.FleetManagerCompletionDate, value))
                    {
                        this.Entity.FleetManagerCompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetManagerCompletionDateChanged();
                    }

                    this.RaisePropertyChanged(()=>FleetManagerCompletionDate);
                }
            }
        }

        public string HSEQManagerId
        {
            get { return this.Entity != null ? this.Entity.HSEQManagerId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnHSEQManagerIdChanging(ref value);
                    // Follows the fleet manager fields exactly, so the two managers' entries are
                    // stored and tracked independently.
                    if (!object.Equals(this.Entity.HSEQManagerId, value))
                    {
                        this.Entity.HSEQManagerId = value;
                        this.AddConditionalIsDirty();
                        this.OnHSEQManagerIdChanged();
                    }

                    this.RaisePropertyChanged(()=>HSEQManagerId);
                }
            }
        }

        public string HSEQManagerComments
        {
            get { return this.Entity != null ? this.Entity.HSEQManagerComments : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnHSEQManagerCommentsChanging(ref value);
                    // An HSEQ comment set to null over an existing text counts as an edit. Null
                    // over null does not.
                    if (!object.Equals(this.Entity.HSEQManagerComments, value))
                    {
                        this.Entity.HSEQManagerComments = value;
                        this.AddConditionalIsDirty();
                        this.OnHSEQManagerCommentsChanged();
                    }

                    this.RaisePropertyChanged(()=>HSEQManagerComments);
                }
            }
        }

        public DateTime? HSEQManagerCompletionDate
        {
            get { return this.Entity != null ? this.Entity.HSEQManagerCompletionDate : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnHSEQManagerCompletionDateChanging(ref value);
                    // Setting this date neither checks nor fills HSEQManagerComments. An empty
                    // comment with a completion date is accepted.
                    if (!object.Equals(this.Entity.HSEQManagerCompletionDate, value))
                    {
                        this.Entity.HSEQManagerCompletionDate = value;
                        this.AddConditionalIsDirty();
                        this.OnHSEQManagerCompletionDateChanged();
                    }

                    this.RaisePropertyChanged(()=>HSEQManagerCompletionDate);
                }
            }
        }

        /// <summary>
        /// StatusId and ClosedDate are set separately, so changing the status does not fill
        /// ClosedDate and the two can disagree unless a hook links them.
        /// </summary>
        public string StatusId
        {
            get { return this.Entity != null ? this.Entity.StatusId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnStatusIdChanging(ref value);
                    // Status codes are compared as plain strings, so no code list is consulted
                    // here. Any string, null included, can be stored.
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }

                    this.RaisePropertyChanged(()=>StatusId);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get { return this.Entity != null ? this.Entity.ClosedDate : null; }
            set 
            {
                if (this.Entity != null)
                {
                    // Runs on every write that reaches the entity, even when the value turns out
                    // to be unchanged.
                    this.OnClosedDateChanging(ref value);
                    // Nullable dates compare by value after boxing, so setting null over null or
                    // the same date again leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.ClosedDate, value))
                    {
                        this.Entity.ClosedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnClosedDateChanged();
                    }

                    this.RaisePropertyChanged(()=>ClosedDate);
                }
            }
        }


        /// <summary>
        /// The entity is created here and handed to the base class, passing isStartMarkingDirty on
        /// with three fixed true flags; OnCreated then OnInitialised run in that order.
        /// </summary>
        public CloseOfficeHazOccRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.CloseOfficeHazOccRequest(), context,true,isStartMarkingDirty,true) 
        {            
            // Both calls run after the base constructor has received the new entity. The hooks can
            // therefore read and set properties through this wrapper, and such writes go through
            // the normal setter path.
            OnCreated();
            OnInitialised();
		}
		/// <summary>
		/// Each pair of hooks brackets one property: the ref parameter lets the changing hook
		/// replace the value before comparison. A partial void hook without a body does nothing, so
		/// the value then passes through unchanged.
		/// </summary>
		partial void OnVesselIdChanging(ref string value);
		partial void OnVesselIdChanged();
		partial void OnImrIdChanging(ref string value);
		partial void OnImrIdChanged();
		partial void OnFleetManagerIdChanging(ref string value);
		partial void OnFleetManagerIdChanged();
		partial void OnFleetManagerCommentsChanging(ref string value);
		partial void OnFleetManagerCommentsChanged();
		partial void OnFleetManagerCompletionDateChanging(ref DateTime? value);
		partial void OnFleetManagerCompletionDateChanged();
		partial void OnHSEQManagerIdChanging(ref string value);
		partial void OnHSEQManagerIdChanged();
		partial void OnHSEQManagerCommentsChanging(ref string value);
		partial void OnHSEQManagerCommentsChanged();
		partial void OnHSEQManagerCompletionDateChanging(ref DateTime? value);
		partial void OnHSEQManagerCompletionDateChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();
		/// <summary>
		/// ClosedDate is the last hook pair. Like the others, its changed hook only fires when the
		/// stored value really changes.
		/// </summary>
		partial void OnClosedDateChanging(ref DateTime? value);
		partial void OnClosedDateChanged();
	}
} // EOF
