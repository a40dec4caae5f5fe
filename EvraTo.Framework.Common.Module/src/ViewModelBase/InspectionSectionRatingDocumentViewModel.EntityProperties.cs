/*
 * Presents one section rating document record to a bound screen: identifier strings, descriptive
 * text, file and thumbnail references, raw thumbnail bytes and four yes/no flags. Each of these
 * reads from and writes straight to the wrapped entity. Every setter follows the same order: it
 * stores the value on the entity, then calls AddConditionalIsDirty, then raises PropertyChanged.
 * Because of that order, both the dirty call and any change handler see the new value. The
 * constructors decide whether the record is passed in by the caller or created empty here, and the
 * parameterless one leaves Entity as the base sets it.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InspectionSectionRatingDocument for binding. Each setter writes to the record only
    /// when one is present, and marks dirty only when the value differs by object.Equals. It raises
    /// PropertyChanged after any write to a present record, even an equal one. A write with no
    /// record is dropped silently, with no notification.
    /// </summary>
    public partial class InspectionSectionRatingDocumentViewModel : BaseEntityWrapper<InspectionSectionRatingDocument>
    {
        #region Properties

            /// <summary>
            /// Strings compare ordinally and case-sensitively. Changing "a1" to "A1" marks dirty,
            /// and replacing a value with an identical string does not.
            /// </summary>
            public System.String VsdId
            {
                // With no record this yields null, which a binding cannot tell apart from a record
                // whose VsdId is itself null.
                get { return (this.Entity != null ? this.Entity.VsdId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VsdId, value))
                        {
                            this.Entity.VsdId = value;
                            // Runs only after the new value is stored and only when it differs, so
                            // AddConditionalIsDirty always sees the record already updated.
                            this.AddConditionalIsDirty();
                        }
                        // The property name is taken from the lambda, so it stays correct if the
                        // property is renamed.
                        this.RaisePropertyChanged(() => this.VsdId);
                    }
                }
            }


            public System.String ImageTypeDescription
            {
                // Passes the record's text through unchanged, with no trimming, formatting or
                // fallback text applied here.
                get { return (this.Entity != null ? this.Entity.ImageTypeDescription : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        // If ImageTypeDescription is null and null is written, object.Equals(null,
                        // null) is true. AddConditionalIsDirty is skipped, but the notification
                        // below still fires.
                        if (!object.Equals(this.Entity.ImageTypeDescription, value))
                        {
                            this.Entity.ImageTypeDescription = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.ImageTypeDescription);
                    }
                }
            }


            public System.String Title
            {
                // Returns the stored reference directly. A record whose Title is null reads the
                // same as no record at all.
                get { return (this.Entity != null ? this.Entity.Title : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Whitespace counts in the comparison. Changing "Deck" to "Deck " is a
                        // change, so it is stored and marks dirty.
                        if (!object.Equals(this.Entity.Title, value))
                        {
                            this.Entity.Title = value;
                            this.AddConditionalIsDirty();
                        }
                        // Raised after the write, so a handler that reads Title back gets the
                        // stored value.
                        this.RaisePropertyChanged(() => this.Title);
                    }
                }
            }


            public System.Boolean TransferToOffice
            {
                // Without a record this reads false, so a bound check box shows unchecked rather
                // than empty.
                get { return (this.Entity != null ? this.Entity.TransferToOffice : default(System.Boolean)); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Both booleans are boxed and compared by value, so toggling to the
                        // current state only notifies.
                        if (!object.Equals(this.Entity.TransferToOffice, value))
                        {
                            // Only TransferToOffice is written. No other field on the record
                            // changes when the flag flips.
                            this.Entity.TransferToOffice = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.TransferToOffice);
                    }
                }
            }


            public System.String EttId
            {
                get { return (this.Entity != null ? this.Entity.EttId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.EttId, value))
                        {
                            // The identifier is stored as given. Nothing here checks its format or
                            // whether it refers to anything.
                            this.Entity.EttId = value;
                            this.AddConditionalIsDirty();
                        }
                        // Fires even when the value was unchanged, so a control that pushed the
                        // same text back still receives an event.
                        this.RaisePropertyChanged(() => this.EttId);
                    }
                }
            }


            public System.String ThbId
            {
                get { return (this.Entity != null ? this.Entity.ThbId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.ThbId, value))
                        {
                            // ThbId is stored on its own. ThbFileData and ThbFilePath keep their
                            // current values when it changes.
                            this.Entity.ThbId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.ThbId);
                    }
                }
            }


            public System.String FileDescription
            {
                get { return (this.Entity != null ? this.Entity.FileDescription : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.FileDescription, value))
                        {
                            // Descriptions of any length are stored as passed, and nothing here
                            // trims or limits the text.
                            this.Entity.FileDescription = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.FileDescription);
                    }
                }
            }


            public System.String DatId
            {
                get { return (this.Entity != null ? this.Entity.DatId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.DatId, value))
                        {
                            this.Entity.DatId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.DatId);
                    }
                }
            }


            public System.String VesId
            {
                get { return (this.Entity != null ? this.Entity.VesId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VesId, value))
                        {
                            this.Entity.VesId = value;
                            this.AddConditionalIsDirty();
                        }
                        // This call sits inside the record check, so with Entity null no event
                        // fires and a bound control keeps showing what it last displayed.
                        this.RaisePropertyChanged(() => this.VesId);
                    }
                }
            }


            public System.String DctId
            {
                get { return (this.Entity != null ? this.Entity.DctId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.DctId, value))
                        {
                            this.Entity.DctId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.DctId);
                    }
                }
            }


            public System.String SsmId
            {
                get { return (this.Entity != null ? this.Entity.SsmId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.SsmId, value))
                        {
                            this.Entity.SsmId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.SsmId);
                    }
                }
            }


            public System.String Originator
            {
                get { return (this.Entity != null ? this.Entity.Originator : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.Originator, value))
                        {
                            // The originator text is taken exactly as given. The wrapper does not
                            // fill it in from anywhere else.
                            this.Entity.Originator = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.Originator);
                    }
                }
            }


            public System.String CategoryName
            {
                get { return (this.Entity != null ? this.Entity.CategoryName : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.CategoryName, value))
                        {
                            // Only CategoryName changes. No other field is updated alongside it
                            // here.
                            this.Entity.CategoryName = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.CategoryName);
                    }
                }
            }


            public System.String CloudFileName
            {
                get { return (this.Entity != null ? this.Entity.CloudFileName : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.CloudFileName, value))
                        {
                            // Stored as given. CloudDocumentStatus is not updated when the cloud
                            // file name changes, so the two can disagree until each is set.
                            this.Entity.CloudFileName = value;
                            this.AddConditionalIsDirty();
                        }
                        // Only CloudFileName is named in the event, so bindings to other
                        // properties are not refreshed by this write.
                        this.RaisePropertyChanged(() => this.CloudFileName);
                    }
                }
            }


            public System.String SourceId
            {
                get { return (this.Entity != null ? this.Entity.SourceId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.SourceId, value))
                        {
                            this.Entity.SourceId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.SourceId);
                    }
                }
            }


            public System.String WebAddress
            {
                get { return (this.Entity != null ? this.Entity.WebAddress : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.WebAddress, value))
                        {
                            // The text is not parsed or validated as a web address before it is
                            // stored.
                            this.Entity.WebAddress = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.WebAddress);
                    }
                }
            }


            public System.Boolean CanRequestDocument
            {
                // Reads false without a record, as the other boolean flags here do.
                get { return (this.Entity != null ? this.Entity.CanRequestDocument : default(System.Boolean)); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.CanRequestDocument, value))
                        {
                            // Storing true only records the flag and marks dirty. Nothing in this
                            // setter acts on it.
                            this.Entity.CanRequestDocument = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.CanRequestDocument);
                    }
                }
            }


            public System.String SectionName
            {
                get { return (this.Entity != null ? this.Entity.SectionName : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.SectionName, value))
                        {
                            // Changing the name leaves VseId and the other identifiers as they
                            // are, because nothing here keeps them in step.
                            this.Entity.SectionName = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.SectionName);
                    }
                }
            }


            public System.String VseId
            {
                get { return (this.Entity != null ? this.Entity.VseId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VseId, value))
                        {
                            this.Entity.VseId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VseId);
                    }
                }
            }


            public System.String VlkId
            {
                get { return (this.Entity != null ? this.Entity.VlkId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VlkId, value))
                        {
                            this.Entity.VlkId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VlkId);
                    }
                }
            }


            public System.Boolean IncludeInReport
            {
                // Without a record this reads false, the same value as a record that is left out
                // of the report, so a binding sees the two cases alike.
                get { return (this.Entity != null ? this.Entity.IncludeInReport : default(System.Boolean)); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Writing the value the record already has skips AddConditionalIsDirty but
                        // still reaches the notification below.
                        if (!object.Equals(this.Entity.IncludeInReport, value))
                        {
                            this.Entity.IncludeInReport = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.IncludeInReport);
                    }
                }
            }


            public System.Boolean IsCoverPhotograph
            {
                // Reads false without a record.
                get { return (this.Entity != null ? this.Entity.IsCoverPhotograph : default(System.Boolean)); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Only this record's flag changes. Other documents' flags are left as they
                        // are.
                        if (!object.Equals(this.Entity.IsCoverPhotograph, value))
                        {
                            this.Entity.IsCoverPhotograph = value;
                            this.AddConditionalIsDirty();
                        }
                        // Notifies listeners of this wrapper only. Wrappers for other documents
                        // raise nothing, even if they share a screen.
                        this.RaisePropertyChanged(() => this.IsCoverPhotograph);
                    }
                }
            }


            public System.String SdlId
            {
                get { return (this.Entity != null ? this.Entity.SdlId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.SdlId, value))
                        {
                            this.Entity.SdlId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.SdlId);
                    }
                }
            }


            public System.String VstId
            {
                get { return (this.Entity != null ? this.Entity.VstId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VstId, value))
                        {
                            this.Entity.VstId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VstId);
                    }
                }
            }


            public System.Byte[] ThbFileData
            {
                // Returns the record's array without copying it here.
                get { return (this.Entity != null ? this.Entity.ThbFileData : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        // Arrays compare by reference under object.Equals. A different array
                        // holding identical bytes counts as a change and marks dirty. The same
                        // array assigned again does not.
                        if (!object.Equals(this.Entity.ThbFileData, value))
                        {
                            // Changing bytes inside the array the record already holds bypasses
                            // this setter, so that kind of edit brings no dirty mark and no
                            // notification.
                            this.Entity.ThbFileData = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.ThbFileData);
                    }
                }
            }


            public System.String ThbFilePath
            {
                get { return (this.Entity != null ? this.Entity.ThbFilePath : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.ThbFilePath, value))
                        {
                            // Setting the path does not load, replace or clear ThbFileData,
                            // because each is stored on its own.
                            this.Entity.ThbFilePath = value;
                            this.AddConditionalIsDirty();
                        }
                        // Bindings to ThbFileData receive no event from this write.
                        this.RaisePropertyChanged(() => this.ThbFilePath);
                    }
                }
            }


            public System.String VisId
            {
                get { return (this.Entity != null ? this.Entity.VisId : null); }
                set
                {
                    if (this.Entity != null)
                    {
                        if (!object.Equals(this.Entity.VisId, value))
                        {
                            // Null is a valid stored value here. Writing null over any non-null
                            // VisId is a change and marks dirty.
                            this.Entity.VisId = value;
                            this.AddConditionalIsDirty();
                        }
                        this.RaisePropertyChanged(() => this.VisId);
                    }
                }
            }
        #endregion Properties

        #region Constructors

            /// <summary>
            /// Wraps an existing record; same as passing isStartMarkingDirty = true.
            /// </summary>
            public InspectionSectionRatingDocumentViewModel(InspectionSectionRatingDocument entity, INavigationContext context) : this(entity, context, true)
            {
            }

            /// <summary>
            /// For an existing record the third base argument is false. The constructors that build
            /// a new record pass true.
            /// </summary>
            public InspectionSectionRatingDocumentViewModel(InspectionSectionRatingDocument entity, INavigationContext context,
                bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty, true)
            {
            }

            /// <summary>
            /// Same as calling the next constructor with isStartMarkingDirty = true, which creates
            /// the blank record.
            /// </summary>
            public InspectionSectionRatingDocumentViewModel(INavigationContext context) : this(context, true)
            {
            }

            /// <summary>
            /// Creates a blank InspectionSectionRatingDocument with the third base argument true.
            /// That record is created here and owned by this wrapper from the start.
            /// </summary>
            public InspectionSectionRatingDocumentViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new InspectionSectionRatingDocument(), context, true, isStartMarkingDirty, true)
            {
            }

            /// <summary>
            /// Passes nothing to the base. Setters act only once Entity is non-null.
            /// </summary>
            public InspectionSectionRatingDocumentViewModel()
            {
            }
        #endregion Constructors
    }
}
