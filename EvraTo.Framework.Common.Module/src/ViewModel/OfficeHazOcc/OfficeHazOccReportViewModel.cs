/*
 * Presents an OfficeHazOccReport entity for data binding. Each entity-backed property reads
 * through to Entity and writes back only while Entity exists. A write first runs a changing hook
 * that may alter the value; on a real change it stores the value, calls AddConditionalIsDirty and
 * runs a changed hook, and it then raises a property-change notification. Title builds display
 * text from two of those properties. IsChecked and IsEnabled are view-only state held in fields
 * rather than on the entity, and IsChecked changes reach subscribers through the IsCheckedChanged
 * delegate.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    #region OfficeHazOccReportViewModel

    /// <summary>
    /// Wraps the OfficeHazOccReport entity
    /// </summary>
    public partial class OfficeHazOccReportViewModel : BaseEntityWrapper<OfficeHazOccReport>
    {
        #region Tab 1 - Office HAZ OCC

        #region ReportTypeId

        /// <summary>
        /// With a null Entity the getter returns null and the setter drops the value without any
        /// notification. The changing hook receives the value by ref, so it can replace it before
        /// the equality check. Object.Equals counts two nulls as equal, so writing null over null
        /// is not a change. The notification below is raised even when nothing changed, but dirty
        /// marking and the changed hook run only on a real change.
        /// </summary>
        [Display(Name = "ReportTypeId", Description = "ReportTypeId")]
        public System.String ReportTypeId
        {
            get { return Entity != null ? Entity.ReportTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    OnReportTypeIdChanging(ref value);

                    if (!Object.Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;

                        // Marking dirty comes after the entity is updated and before the changed
                        // hook runs, so the hook already sees the entity in its new state.
                        AddConditionalIsDirty();

                        OnReportTypeIdChanged();
                    }

                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }
        #endregion

        #region Identifier

        [Display(Name = "Identifier", Description = "Identifier")]
        public System.String Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    OnIdentifierChanging(ref value);

                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;

                        AddConditionalIsDirty();

                        OnIdentifierChanged();
                    }

                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        #endregion

        #region Description

        [Display(Name = "Description", Description = "Description")]
        public System.String Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();

                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion

        #region LongDescription

        [Display(Name = "LongDescription", Description = "LongDescription")]
        public System.String LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);

                    if (!Object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;

                        AddConditionalIsDirty();

                        OnLongDescriptionChanged();
                    }

                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }
        #endregion

        #region Hint

        [Display(Name = "Hint", Description = "Hint")]
        public System.String Hint
        {
            get { return Entity != null ? Entity.Hint : null; }
            set
            {
                if (Entity != null)
                {
                    OnHintChanging(ref value);

                    if (!Object.Equals(Entity.Hint, value))
                    {
                        Entity.Hint = value;

                        AddConditionalIsDirty();

                        OnHintChanged();
                    }

                    RaisePropertyChanged(() => Hint);
                }
            }
        }
        #endregion

        #region Order

        [Display(Name = "Order", Description = "Order")]
        public System.Int32 Order
        {
            // Value-type properties fall back to their default when Entity is null, so Order reads
            // 0. Writing 3 over a stored 3 compares equal and skips both the dirty mark and
            // OnOrderChanged.
            get { return Entity != null ? Entity.Order : default(System.Int32); }
            set
            {
                if (Entity != null)
                {
                    OnOrderChanging(ref value);

                    if (!Object.Equals(Entity.Order, value))
                    {
                        Entity.Order = value;

                        AddConditionalIsDirty();

                        OnOrderChanged();
                    }

                    RaisePropertyChanged(() => Order);
                }
            }
        }
        #endregion

        #region EnableLinkChildReport

        [Display(Name = "EnableLinkChildReport", Description = "EnableLinkChildReport")]
        public System.Boolean EnableLinkChildReport
        {
            // Reads false when there is no Entity; the setter follows the same hook, compare,
            // mark-dirty order as the string properties.
            get { return Entity != null ? Entity.EnableLinkChildReport : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnEnableLinkChildReportChanging(ref value);

                    if (!Object.Equals(Entity.EnableLinkChildReport, value))
                    {
                        Entity.EnableLinkChildReport = value;

                        AddConditionalIsDirty();

                        OnEnableLinkChildReportChanged();
                    }

                    RaisePropertyChanged(() => EnableLinkChildReport);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Read-only and computed on each get. For example, Description "fire" and LongDescription
        /// "Office fire" give "FIRE - Office fire", while a blank or whitespace Description gives
        /// just "Office fire".
        /// </summary>
        public string Title
        {
            get
            {
                // A null LongDescription concatenates as empty, so "fire" with no long text yields
                // "FIRE - ".
                return (!String.IsNullOrWhiteSpace(Description) ? Description.ToUpper() + " - " : String.Empty) + LongDescription;
            }
        }

        /// <summary>
        /// Held only in this field and never written to the entity, so checking a report does not
        /// make it dirty.
        /// </summary>
        private bool _isChecked;
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // The callback fires only when Set returns true, so setting the current value
                // again notifies no one.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    RaiseIsCheckedChanged();
                }
            }
        }



        /// <summary>
        /// Starts as true, so a new wrapper is enabled until something turns it off.
        /// </summary>
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                Set(() => IsEnabled, ref _isEnabled, value);
            }
        }

        /// <summary>
        /// A public single-delegate field: assigning to it replaces any earlier handler. It is
        /// invoked with no arguments, so handlers must already know which report changed.
        /// </summary>
        public Action IsCheckedChanged;
        /// <summary>
        /// Wraps an existing entity and forwards the caller's isStartMarkingDirty flag.
        /// </summary>
        public OfficeHazOccReportViewModel(OfficeHazOccReport entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity and passes true where the other constructor passes false. Only
        /// this path runs OnCreated, and it runs before OnInitialised.
        /// </summary>
        public OfficeHazOccReportViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeHazOccReport(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        private void RaiseIsCheckedChanged()
        {
            // A null check keeps the call harmless when nothing is subscribed.
            if (IsCheckedChanged != null)
                IsCheckedChanged();
        }
        /// <summary>
        /// Partial hooks. If no implementing part exists, calls to them do nothing. The ref
        /// parameter on the changing hooks lets an implementation rewrite the incoming value before
        /// it is compared and stored.
        /// </summary>
        partial void OnReportTypeIdChanging(ref System.String value);
        partial void OnReportTypeIdChanged();
        partial void OnIdentifierChanging(ref System.String value);
        partial void OnIdentifierChanged();
        partial void OnDescriptionChanging(ref System.String value);
        partial void OnDescriptionChanged();
        partial void OnLongDescriptionChanging(ref System.String value);
        partial void OnLongDescriptionChanged();
        partial void OnHintChanging(ref System.String value);
        partial void OnHintChanged();
        partial void OnOrderChanging(ref System.Int32 value);
        partial void OnOrderChanged();
        partial void OnEnableLinkChildReportChanging(ref System.Boolean value);
        partial void OnEnableLinkChildReportChanged();
    }

    #endregion
}
