/*
 * Presents the fields of one VoyageListPreview record as bindable properties. Each getter reads
 * straight from the wrapped Entity and each setter writes straight back into it, so the record is
 * the only store of these values and the view model keeps no copy. A setter runs in a fixed order:
 * compare, write, AddConditionalIsDirty, then RaisePropertyChanged, so a listener reacting to the
 * notification already reads the new value. The constructors either wrap a record the caller
 * supplies or create an empty one, and they pass isStartMarkingDirty to the base unchanged.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VoyageListPreview record for binding. Every property follows the same pattern. While
    /// Entity is null, getters return null, false or the default status, and setters do nothing,
    /// not even notify. Otherwise a differing value is written to the record and marks the wrapper
    /// dirty.
    /// </summary>
    public partial class VoyageListPreviewViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<VoyageListPreview>
    {
        /// <summary>
        /// A change from null to the empty string counts as a change, because object.Equals(null,
        /// "") is false. Assigning "" to a record that holds null therefore writes it and marks the
        /// wrapper dirty.
        /// </summary>
        public string VesselId
        {
            get { return (this.Entity != null) ? this.Entity.VesselId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings by content, so null against null or "A"
                    // against "A" leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        // The write comes first, then the dirty marking, then the notification.
                        // Moving RaisePropertyChanged above the write would let listeners read the
                        // old value through the getter.
                        this.Entity.VesselId = value;

                        this.AddConditionalIsDirty();
                    }

                    // This is raised outside the equality check. Assigning an equal value still
                    // refreshes the binding without marking the wrapper dirty.
                    RaisePropertyChanged(() => this.VesselId);
                }
            } 
        } 
        /// <summary>
        /// The comparison is ordinal and case-sensitive. Changing "v01" to "V01" writes the new
        /// text and marks the wrapper dirty, even though the two look alike in a list.
        /// </summary>
        public string VoyageId
        {
            get { return (this.Entity != null) ? this.Entity.VoyageId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageId, value))
                    {
                        this.Entity.VoyageId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VoyageId);
                }
            } 
        } 
        /// <summary>
        /// Names are stored exactly as given, with no trimming. "Port A " and "Port A" differ, so
        /// assigning the second over the first marks the wrapper dirty.
        /// </summary>
        public string StartPortName
        {
            get { return (this.Entity != null) ? this.Entity.StartPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartPortName, value))
                    {
                        this.Entity.StartPortName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartPortName);
                }
            } 
        } 
        /// <summary>
        /// This is independent of StartPortName. Each setter raises a notification only for itself,
        /// so a view that combines both names must listen to each.
        /// </summary>
        public string EndPortName
        {
            get { return (this.Entity != null) ? this.Entity.EndPortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndPortName, value))
                    {
                        this.Entity.EndPortName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndPortName);
                }
            } 
        } 
        /// <summary>
        /// This sits beside VesselId on the same record, but nothing here keeps the two in step.
        /// Changing the id leaves the name as it was.
        /// </summary>
        public string VesselName
        {
            get { return (this.Entity != null) ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            } 
        } 
        /// <summary>
        /// No length or format is enforced. Any string, null included, is written as is when it
        /// differs from the stored one.
        /// </summary>
        public string StartPortCountryCode
        {
            get { return (this.Entity != null) ? this.Entity.StartPortCountryCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StartPortCountryCode, value))
                    {
                        this.Entity.StartPortCountryCode = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartPortCountryCode);
                }
            } 
        } 
        public string EndPortCountryCode
        {
            get { return (this.Entity != null) ? this.Entity.EndPortCountryCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EndPortCountryCode, value))
                    {
                        this.Entity.EndPortCountryCode = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndPortCountryCode);
                }
            } 
        } 
        public bool IsLastActivityPortEvent
        {
            // This reads false when there is no record, and the screen cannot tell that apart from
            // a stored false.
            get { return (this.Entity != null) ? this.Entity.IsLastActivityPortEvent : false; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both bools and compares their values. Assigning true
                    // over a stored true writes nothing and leaves the dirty state alone, while
                    // the notification below still fires.
                    if (!object.Equals(this.Entity.IsLastActivityPortEvent, value))
                    {
                        this.Entity.IsLastActivityPortEvent = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLastActivityPortEvent);
                }
            } 
        } 
        /// <summary>
        /// This is a free-text field on the record. It is not derived from IsLeisureVessel or any
        /// other property here, and setting either one leaves the other unchanged.
        /// </summary>
        public string VesselTypeDescription
        {
            get { return (this.Entity != null) ? this.Entity.VesselTypeDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeDescription, value))
                    {
                        this.Entity.VesselTypeDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselTypeDescription);
                }
            } 
        } 
        /// <summary>
        /// Like IsLastActivityPortEvent, this reads false when there is no record. A value assigned
        /// while Entity is null is dropped.
        /// </summary>
        public bool IsLeisureVessel
        {
            get { return (this.Entity != null) ? this.Entity.IsLeisureVessel : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsLeisureVessel, value))
                    {
                        this.Entity.IsLeisureVessel = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLeisureVessel);
                }
            } 
        } 
        /// <summary>
        /// Charterer and ChartererId are separate fields, and assigning one never updates the
        /// other.
        /// </summary>
        public string Charterer
        {
            get { return (this.Entity != null) ? this.Entity.Charterer : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Charterer, value))
                    {
                        this.Entity.Charterer = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Charterer);
                }
            } 
        } 
        /// <summary>
        /// VoyageNumber, VoyageCode and VoyageId are three separate strings. Each setter touches
        /// only its own field and raises only its own notification.
        /// </summary>
        public string VoyageNumber
        {
            get { return (this.Entity != null) ? this.Entity.VoyageNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageNumber, value))
                    {
                        this.Entity.VoyageNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VoyageNumber);
                }
            } 
        } 
        public string ChartererId
        {
            get { return (this.Entity != null) ? this.Entity.ChartererId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartererId, value))
                    {
                        this.Entity.ChartererId = value;

                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChartererId);
                }
            } 
        } 
        public string VoyageCode
        {
            get { return (this.Entity != null) ? this.Entity.VoyageCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageCode, value))
                    {
                        this.Entity.VoyageCode = value;

                        this.AddConditionalIsDirty();
                    }

                    // The lambda names the property for the notification, so renaming VoyageCode
                    // carries through here. A property-name string would not follow a rename.
                    RaisePropertyChanged(() => this.VoyageCode);
                }
            } 
        } 
        
        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public VoyageListPreviewViewModel(VoyageListPreview entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true) {}

        /// <summary>
        /// Wraps an existing record. The third base argument is false here, while the constructors
        /// that create a fresh record pass true.
        /// </summary>
        public VoyageListPreviewViewModel(VoyageListPreview entity, EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Passes true for isStartMarkingDirty, so it behaves exactly like the two-argument form
        /// below called with true.
        /// </summary>
        public VoyageListPreviewViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new empty VoyageListPreview as the wrapped record.
        /// </summary>
        public VoyageListPreviewViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Boolean isStartMarkingDirty) : base(new VoyageListPreview(), context, true, isStartMarkingDirty, true) {  }
        
        /// <summary>
        /// No record is passed. While Entity stays null, every getter returns null, false or the
        /// default status, and every setter is ignored.
        /// </summary>
        public VoyageListPreviewViewModel() { }
    }
}
