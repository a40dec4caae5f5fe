/*
 * Wraps a ChangeInDestination DTO so a view can bind to its fields, and checks and saves the
 * edits. Each property getter reads through to the wrapped Entity. Each setter writes to Entity
 * only when one is present, flags the model dirty only on a real change, and raises a change
 * notification either way. The two minute setters round to two decimals before comparing, and
 * CreateValidations registers message-returning rules over the same properties. ExecuteSave stamps
 * a description before calling the vessel service, and an external command-change callback is
 * invoked alongside the base notification until Cleanup clears it.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses;
using System.Threading;

//it is advisable to minimize use of namespaces with ambiguous type names.
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChangeInDestinationViewModel : BaseEntityWrapper<Contracts.DtoClasses.ChangeInDestination>
    {

        //Member variables go here
        public Action RaiseExternalCommandChanges;


        #region Wrapper Properties
        /// <summary>
        /// The getter yields null while no Entity is wrapped, so bindings show an empty value
        /// rather than throwing. The setter pattern here is repeated by every wrapper property
        /// below.
        /// </summary>
        public DateTime? PoslistPosDate3
        {
            get { return this.Entity?.PoslistPosDate3; }
            set
            {
                // With no Entity, the assigned value is discarded and no notification is raised,
                // so the view keeps showing null.
                if (this.Entity != null)
                {
                    // Object.Equals compares the nullable values, not references. Assigning null
                    // over null, or the same DateTime again, skips the write and the dirty flag.
                    if (!Object.Equals(this.Entity.PoslistPosDate3, value))
                    {
                        this.Entity.PoslistPosDate3 = value;
                        // AddConditionalIsDirty is reached only when the stored value actually
                        // changed, so re-entering an identical value leaves the dirty state as it
                        // was.
                        AddConditionalIsDirty();
                    }
                    // Notification fires even when nothing changed, which lets a binding re-read
                    // the stored value after an unchanged assignment.
                    this.RaisePropertyChanged(() => PoslistPosDate3);
                }
            }
        }

        /// <summary>
        /// The float comparison in this setter is exact, so 1.0f and 1.0000001f count as a change
        /// and mark the model dirty.
        /// </summary>
        public float? PoslistPosDistGo
        {
            get { return this.Entity?.PoslistPosDistGo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PoslistPosDistGo, value))
                    {
                        this.Entity.PoslistPosDistGo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PoslistPosDistGo);
                }
            }
        }

        public DateTime? SpaDate
        {
            get { return this.Entity?.SpaDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaDate, value))
                    {
                        this.Entity.SpaDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaDate);
                }
            }
        }


        /// <summary>
        /// This is a three-state flag: null, true and false are stored and compared as distinct
        /// values.
        /// </summary>
        public bool? SpaDeleted
        {
            get { return this.Entity?.SpaDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaDeleted, value))
                    {
                        this.Entity.SpaDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaDeleted);
                }
            }
        }


        /// <summary>
        /// This is the only distance field covered by a rule in CreateValidations;
        /// PoslistPosDistGo, SpaDistLog and SpaDisToGr accept any value.
        /// </summary>
        public float? SpaDistGo
        {
            get { return this.Entity?.SpaDistGo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaDistGo, value))
                    {
                        this.Entity.SpaDistGo = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaDistGo);
                }
            }
        }


        public float? SpaDistLog
        {
            get { return this.Entity?.SpaDistLog; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaDistLog, value))
                    {
                        this.Entity.SpaDistLog = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaDistLog);
                }
            }
        }


        public float? SpaDisToGr
        {
            get { return this.Entity?.SpaDisToGr; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaDisToGr, value))
                    {
                        this.Entity.SpaDisToGr = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaDisToGr);
                }
            }
        }


        public DateTime? SpaEtaDate
        {
            get { return this.Entity?.SpaEtaDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaEtaDate, value))
                    {
                        this.Entity.SpaEtaDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaEtaDate);
                }
            }
        }


        /// <summary>
        /// The Int16 latitude and longitude parts have no validation rule; only the decimal
        /// SpaNewLat/SpaNewLong fields and the string SpaLat3/SpaLong3 are checked.
        /// </summary>
        public Int16? SpaLat1
        {
            get { return this.Entity?.SpaLat1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaLat1, value))
                    {
                        this.Entity.SpaLat1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaLat1);
                }
            }
        }


        public Int16? SpaLat2
        {
            get { return this.Entity?.SpaLat2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaLat2, value))
                    {
                        this.Entity.SpaLat2 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaLat2);
                }
            }
        }


        public Int16? SpaLong1
        {
            get { return this.Entity?.SpaLong1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaLong1, value))
                    {
                        this.Entity.SpaLong1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaLong1);
                }
            }
        }


        public Int16? SpaLong2
        {
            get { return this.Entity?.SpaLong2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaLong2, value))
                    {
                        this.Entity.SpaLong2 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaLong2);
                }
            }
        }


        public decimal? SpaNewLat1
        {
            get { return this.Entity?.SpaNewLat1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaNewLat1, value))
                    {
                        this.Entity.SpaNewLat1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLat1);
                }
            }
        }


        /// <summary>
        /// Latitude minutes: the value is normalised before it is compared or stored.
        /// </summary>
        public decimal? SpaNewLat2
        {
            get { return this.Entity?.SpaNewLat2; }
            set
            {
                if (this.Entity != null)
                {
                    // Rounding happens before the equality test. If 12.34 is stored and 12.344 is
                    // entered, the value rounds to 12.34 and counts as unchanged, yet the
                    // notification still fires so the view shows 12.34.
                    OnSpaNewLat2Changing(ref value);
                    if (!Object.Equals(this.Entity.SpaNewLat2, value))
                    {
                        this.Entity.SpaNewLat2 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLat2);
                }
            }
        }


        public decimal? SpaNewLat3
        {
            get { return this.Entity?.SpaNewLat3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaNewLat3, value))
                    {
                        this.Entity.SpaNewLat3 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLat3);
                }
            }
        }


        public decimal? SpaNewLong1
        {
            get { return this.Entity?.SpaNewLong1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaNewLong1, value))
                    {
                        this.Entity.SpaNewLong1 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLong1);
                }
            }
        }


        /// <summary>
        /// Longitude minutes use the same round-then-compare order as SpaNewLat2.
        /// </summary>
        public decimal? SpaNewLong2
        {
            get { return this.Entity?.SpaNewLong2; }
            set
            {
                if (this.Entity != null)
                {
                    // Because the rounded value is what gets compared and stored, the range rule
                    // in CreateValidations always sees the two-decimal form.
                    OnSpaNewLong2Changing(ref value);
                    if (!Object.Equals(this.Entity.SpaNewLong2, value))
                    {
                        this.Entity.SpaNewLong2 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLong2);
                }
            }
        }


        /// <summary>
        /// The decimal third parts are not rounded and not validated; the string SpaLat3/SpaLong3
        /// fields carry the rules instead.
        /// </summary>
        public decimal? SpaNewLong3
        {
            get { return this.Entity?.SpaNewLong3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaNewLong3, value))
                    {
                        this.Entity.SpaNewLong3 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaNewLong3);
                }
            }
        }


        public DateTime? SpaOldEospDate
        {
            get { return this.Entity?.SpaOldEospDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SpaOldEospDate, value))
                    {
                        this.Entity.SpaOldEospDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SpaOldEospDate);
                }
            }
        }


        public float? AvgSpeed
        {
            get { return this.Entity?.AvgSpeed; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AvgSpeed, value))
                    {
                        this.Entity.AvgSpeed = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AvgSpeed);
                }
            }
        }

        /// <summary>
        /// The string properties use a different style but behave the same: default(string) is null
        /// when there is no Entity, and the comparison is ordinal value equality, so "abc" and
        /// "ABC" count as a change.
        /// </summary>
        public string SpaComment
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.SpaComment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SpaComment, value)))
                    {
                        Entity.SpaComment = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaComment);
                }
            }
        }

        public string SpaLat3
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.SpaLat3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SpaLat3, value)))
                    {
                        Entity.SpaLat3 = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaLat3);
                }
            }
        }

        public string SpaLong3
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.SpaLong3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SpaLong3, value)))
                    {
                        Entity.SpaLong3 = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaLong3);
                }
            }
        }

        public string SpaPortNew
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.SpaPortNew;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.SpaPortNew, value)))
                    {
                        Entity.SpaPortNew = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SpaPortNew);
                }
            }
        }

        #endregion

        #region Member Method implementations

        /// <summary>
        /// Null passes through untouched. Math.Round(decimal, 2) uses round-half-to-even, so 30.125
        /// becomes 30.12 and 30.135 becomes 30.14.
        /// </summary>
        private void OnSpaNewLat2Changing(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        /// <summary>
        /// This mirrors OnSpaNewLat2Changing for longitude minutes, including the half-to-even
        /// behaviour on midpoints.
        /// </summary>
        private void OnSpaNewLong2Changing(ref decimal? value)
        {
            if (value != null)
            {
                value = Math.Round(value.Value, 2);
            }
        }

        //Use CreateValidations method to setup all the validations required for properties in this viewmodel
        private void CreateValidations()
        {

            // Each rule returns an error message when the property is invalid and null when it is
            // valid. A whitespace-only comment such as "   " fails here.
            AddPropertyValidation(() => SpaComment, () => string.IsNullOrWhiteSpace(SpaComment) ? "Remarks cannot be blank." : null);
            // Only presence is checked; any date, past or future, passes.
            AddPropertyValidation(() => SpaDate, () => !SpaDate.HasValue ? "Date cannot be blank." : null);
            AddPropertyValidation(() => SpaEtaDate, () =>
            {
                // A missing ETA reports blank first. Otherwise the check compares only the .Date
                // parts, so a destination change at 18:00 and an ETA at 06:00 on the same day
                // passes. If SpaDate is missing, the ordering check is skipped and the ETA passes.
                return SpaEtaDate.HasValue ? ((SpaDate.HasValue && SpaDate.Value.Date > SpaEtaDate.Value.Date) ? "Est. EOSP date cannot be less than change in destination date." : null) : "Date cannot be blank.";
            });
            // The bounds are inclusive: 0 and 90 pass, while -1 and 90.5 fail. Null gives the
            // blank message instead of the range message.
            AddPropertyValidation(() => SpaNewLat1, () => { return SpaNewLat1.HasValue ? ((SpaNewLat1 < 0 || SpaNewLat1 > 90) ? "Degrees should be between 0 to 90." : null) : "Degrees cannot be blank."; });
            // The upper bound matches the two-decimal rounding. An entry of 59.995 rounds
            // half-to-even to 60.00 and then fails, while 59.994 becomes 59.99 and passes.
            AddPropertyValidation(() => SpaNewLat2, () => { return SpaNewLat2.HasValue ? ((SpaNewLat2 < 0 || SpaNewLat2 > 59.99m) ? "Minutes should be between 0 to 59.99." : null) : "Minutes cannot be blank."; });
            // Any non-whitespace text satisfies this rule; the content itself is not checked
            // against a fixed set of values.
            AddPropertyValidation(() => SpaLat3, () => string.IsNullOrWhiteSpace(SpaLat3) ? "Relation to equator cannot be blank." : null);
            // Longitude degrees accept 0 through 180 inclusive, so 180 passes and 180.01 fails.
            AddPropertyValidation(() => SpaNewLong1, () => { return SpaNewLong1.HasValue ? ((SpaNewLong1 < 0 || SpaNewLong1 > 180) ? "Degrees should be between 0 to 180." : null) : "Degrees cannot be blank."; });
            // The same inclusive 0 to 59.99 minute range applies as for latitude, checked after
            // the setter's rounding.
            AddPropertyValidation(() => SpaNewLong2, () => { return SpaNewLong2.HasValue ? ((SpaNewLong2 < 0 || SpaNewLong2 > 59.99m) ? "Minutes should be between 0 to 59.99." : null) : "Minutes cannot be blank."; });
            // This is the same non-blank text check as SpaLat3, applied to the longitude's third
            // part; it returns the message text written here.
            AddPropertyValidation(() => SpaLong3, () => string.IsNullOrWhiteSpace(SpaLong3) ? "Relation to equator cannot be blank." : null);
            // Only blankness is checked; the port text is not matched against anything here.
            AddPropertyValidation(() => SpaPortNew, () => string.IsNullOrWhiteSpace(SpaPortNew) ? "Please enter port; this field cannot be left blank." : null);
            // The range runs from 0 to 100000 inclusive, so 100000 passes and 100000.5 fails. A
            // null distance reports the blank message.
            AddPropertyValidation(() => SpaDistGo, () => { return SpaDistGo.HasValue ? ((SpaDistGo < 0 || SpaDistGo > 100000) ? "Distance to go should be between 0 to 100,000." : null) : "Distance to go cannot be blank."; });
        }
        #endregion

        /// <summary>
        /// Raise External From Changes
        /// </summary>
        /// 
        protected override void RaiseCommandChanges()
        {
            // The public delegate may never be assigned, so it is invoked only when set. It runs
            // before the base notification, so external listeners react first.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
            // The base notification still runs whether or not an external callback is attached.
            base.RaiseCommandChanges();
        }

        #region API Calling Method
        /// <summary>
        /// Saving Change In Destination
        /// </summary>
        /// <returns></returns>
        /// 
        protected override async Task<UpdateResponse<Contracts.DtoClasses.ChangeInDestination>> ExecuteSave(Contracts.DtoClasses.ChangeInDestination entity, CancellationToken token)
        {
            // SpaDesc is stamped on the entity argument only when that argument is non-null.
            if (entity != null)
            {
                // Every save path through this method writes this fixed description text.
                entity.SpaDesc = "Destination Changed";
            }
            // The service call receives this.Entity and the cancellation token, and its response
            // is returned unchanged to the base save logic.
            return await VMService.DataService.VesselServiceCoreAPI.SaveChangeInDestination(this.Entity, token);
        }
        #endregion


        /// <summary>
        /// Cleanup the View Model Bindings
        /// </summary>
        /// 
        public override void Cleanup()
        {
            // Setting the field to null drops this view model's reference to the callback's
            // target, so later command-change notifications no longer reach the external listener.
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges = null;
            }

            // Base cleanup runs after the delegate is cleared, so the external callback cannot be
            // invoked during it.
            base.Cleanup();
        }
    }
}
