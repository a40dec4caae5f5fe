/*
 * Wraps a charter cruise list entry for data binding. Each property reads through to the wrapped
 * entity and writes back only when an entity is present; on a real change it calls
 * AddConditionalIsDirty, and it raises a property change notification. The values the wrapper
 * exposes feed a command that builds a VoyageAttachmentParameter and asks the voyage reporting
 * navigation service to open an attachments popup. VesselId is kept on the wrapper rather than on
 * the entity, and the caller has to set it before the command runs, or the parameter carries null.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DataServices;
using EvraTo.Contracts.DataServices.Queries.VesselOperations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CharterCruiseListItemViewModel : BaseEntityWrapper<CharterCruiseListItem>
    {
        /// <summary>
        /// Holds the vessel identifier passed to the attachments view; it is declared here but read
        /// through the VesselId member, which is not shown in this file.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Every property in this wrapper follows one pattern: the getter yields null when no
        /// entity is wrapped, and the setter does nothing at all in that case, so no change
        /// notification is raised either.
        /// </summary>
        public float? BallastDoConsumption
        {
            get
            {

                // The null-conditional access lifts the entity's value to a nullable result. A
                // missing entity and an entity with no figure both read as null, so a binding
                // cannot tell them apart.
                return Entity?.BallastDoConsumption;
            }
            set
            {
                // With no entity, the assigned value is discarded silently; bindings keep showing
                // null.
                if (Entity != null)
                {
                    // object.Equals compares boxed nullable values, so null to null counts as
                    // equal and does not mark the record dirty, while null to 0 does.
                    if (!object.Equals(Entity.BallastDoConsumption, value))
                    {
                        // The write sits inside the comparison, so an equal value never overwrites
                        // the stored one. For float, object.Equals treats NaN as equal to NaN, so
                        // assigning NaN over NaN changes nothing and adds no dirty mark.
                        Entity.BallastDoConsumption = value;
                        // Dirty marking happens only on a real change, so re-entering the same
                        // value does not flag unsaved changes.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value is unchanged, so the view
                    // re-reads the property after every assignment while an entity is present.
                    RaisePropertyChanged(() => BallastDoConsumption);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as BallastDoConsumption. The lambda passed to
        /// RaisePropertyChanged is what names the notified property, so in a copied block it must
        /// name this property or bindings on it will not refresh.
        /// </summary>
        public float? BallastFoConsumption
        {
            get
            {

                return Entity?.BallastFoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed float values, and 0.0f compares equal to -0.0f.
                    // Replacing zero with negative zero therefore keeps the stored value and does
                    // not mark the record dirty.
                    if (!object.Equals(Entity.BallastFoConsumption, value))
                    {
                        Entity.BallastFoConsumption = value;
                        // AddConditionalIsDirty runs after the entity member has been written, so
                        // anything it inspects on the entity already sees the new value.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BallastFoConsumption);
                }
            }
        }
        public float? BallastGoConsumption
        {
            get
            {

                return Entity?.BallastGoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BallastGoConsumption, value))
                    {
                        Entity.BallastGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BallastGoConsumption);
                }
            }
        }
        /// <summary>
        /// The five ballast figures (Do, Fo, Go, Lng, Lsfo) are all float?, the same type as the
        /// five loaded figures further down.
        /// </summary>
        public float? BallastLngConsumption
        {
            get
            {

                return Entity?.BallastLngConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BallastLngConsumption, value))
                    {
                        Entity.BallastLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BallastLngConsumption);
                }
            }
        }
        public float? BallastLsfoConsumption
        {
            get
            {

                return Entity?.BallastLsfoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BallastLsfoConsumption, value))
                    {
                        Entity.BallastLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BallastLsfoConsumption);
                }
            }
        }
        /// <summary>
        /// The economic figures are decimal while the ballast and loaded figures are float; a value
        /// copied between the two groups needs an explicit conversion.
        /// </summary>
        public decimal? EconomicDoConsumption
        {
            get
            {

                // Decimal figures come straight from the entity with no rounding or scaling
                // applied in this wrapper.
                return Entity?.EconomicDoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. With 1.5 stored, assigning 1.50 compares
                    // equal, so the entity keeps 1.5 and no dirty mark is added, although the
                    // notification below still fires.
                    if (!object.Equals(Entity.EconomicDoConsumption, value))
                    {
                        Entity.EconomicDoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EconomicDoConsumption);
                }
            }
        }
        public decimal? EconomicFoConsumption
        {
            get
            {

                return Entity?.EconomicFoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EconomicFoConsumption, value))
                    {
                        Entity.EconomicFoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EconomicFoConsumption);
                }
            }
        }
        public decimal? EconomicGoConsumption
        {
            get
            {

                return Entity?.EconomicGoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EconomicGoConsumption, value))
                    {
                        Entity.EconomicGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EconomicGoConsumption);
                }
            }
        }
        public decimal? EconomicLngConsumption
        {
            get
            {

                return Entity?.EconomicLngConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    // The same scale-insensitive decimal comparison applies here. Trailing zeros
                    // typed by a user are neither stored nor counted as an edit when the numeric
                    // value is unchanged.
                    if (!object.Equals(Entity.EconomicLngConsumption, value))
                    {
                        Entity.EconomicLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EconomicLngConsumption);
                }
            }
        }
        public decimal? EconomicLsfoConsumption
        {
            get
            {

                return Entity?.EconomicLsfoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EconomicLsfoConsumption, value))
                    {
                        Entity.EconomicLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EconomicLsfoConsumption);
                }
            }
        }
        /// <summary>
        /// ChtId becomes CharterId in the attachment parameter that ViewDocument builds.
        /// </summary>
        public string ChtId
        {
            get
            {
                return Entity?.ChtId;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings, object.Equals compares ordinally and is case-sensitive.
                    // Changing only the letter case of the id counts as a change and marks the
                    // record dirty.
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }
        /// <summary>
        /// ChtChartererRef is sent to the attachments popup as VoyageNo.
        /// </summary>
        public string ChtChartererRef
        {
            get
            {
                return Entity?.ChtChartererRef;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtChartererRef, value))
                    {
                        Entity.ChtChartererRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtChartererRef);
                }
            }
        }
        /// <summary>
        /// CharterType is sent to the attachments popup as Type, with no mapping or validation in
        /// between.
        /// </summary>
        public string CharterType
        {
            get
            {
                return Entity?.CharterType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterType);
                }
            }
        }
        /// <summary>
        /// The company's CmpName supplies CharterName in ViewDocument, read through a
        /// null-conditional, so a missing company yields a null name rather than an exception.
        /// </summary>
        public EvraTo.Contracts.DataServices.Queries.VesselOperations.CharterCruiseListItemTypes.Company Company
        {
            get
            {
                return Entity?.Company;
            }
            set
            {
                if (Entity != null)
                {
                    // For this reference type, object.Equals defers to the Company type's own
                    // Equals, which is reference identity unless that type overrides it. In that
                    // case an equal but distinct copy still counts as a change and marks the
                    // record dirty.
                    if (!object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Company);
                }
            }
        }
        /// <summary>
        /// EndDate is passed on as ReDeliveryDate when the attachments popup opens.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {

                return Entity?.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Assigning the same
                    // instant with a different Kind keeps the stored value and its original Kind,
                    // and adds no dirty mark.
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Because this flag goes through the same dirty tracking, setting it from code marks the
        /// record as changed just like user edits do.
        /// </summary>
        public bool? HasDocuments
        {
            get
            {

                return Entity?.HasDocuments;
            }
            set
            {
                if (Entity != null)
                {
                    // For bool?, null and false are distinct values. Moving from unset to false is
                    // a real change and marks the record dirty.
                    if (!object.Equals(Entity.HasDocuments, value))
                    {
                        Entity.HasDocuments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasDocuments);
                }
            }
        }
        /// <summary>
        /// Setting this flag only changes the wrapped entity and marks it dirty; nothing here
        /// removes the record.
        /// </summary>
        public bool? IsDeleted
        {
            get
            {

                // This reads null both when no entity is wrapped and when the entity never set the
                // flag. A check such as IsDeleted == true treats both cases as not deleted.
                return Entity?.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public float? LoadedDoConsumption
        {
            get
            {

                return Entity?.LoadedDoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LoadedDoConsumption, value))
                    {
                        Entity.LoadedDoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadedDoConsumption);
                }
            }
        }
        /// <summary>
        /// The loaded group has no LoadedFoConsumption or LoadedLngConsumption member. Those two
        /// figures sit in LoadedlFoConsumption and LoadedlLngConsumption below.
        /// </summary>
        public float? LoadedGoConsumption
        {
            get
            {

                return Entity?.LoadedGoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LoadedGoConsumption, value))
                    {
                        Entity.LoadedGoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadedGoConsumption);
                }
            }
        }
        /// <summary>
        /// The names LoadedlFoConsumption and LoadedlLngConsumption must stay as they are, because
        /// the setter's property-changed expression and the entity member both use this exact
        /// spelling.
        /// </summary>
        public float? LoadedlFoConsumption
        {
            get
            {

                return Entity?.LoadedlFoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LoadedlFoConsumption, value))
                    {
                        Entity.LoadedlFoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadedlFoConsumption);
                }
            }
        }
        public float? LoadedlLngConsumption
        {
            get
            {

                return Entity?.LoadedlLngConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LoadedlLngConsumption, value))
                    {
                        Entity.LoadedlLngConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadedlLngConsumption);
                }
            }
        }
        public float? LoadedLsfoConsumption
        {
            get
            {

                return Entity?.LoadedLsfoConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LoadedLsfoConsumption, value))
                    {
                        Entity.LoadedLsfoConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadedLsfoConsumption);
                }
            }
        }
        /// <summary>
        /// The minimum ballast speed follows the float rules of the ballast figures, so NaN over
        /// NaN and signed zeros compare equal.
        /// </summary>
        public float? MinAvgBallastSpeed
        {
            get
            {

                return Entity?.MinAvgBallastSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinAvgBallastSpeed, value))
                    {
                        Entity.MinAvgBallastSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinAvgBallastSpeed);
                }
            }
        }
        /// <summary>
        /// This is the only minimum speed held as decimal; the ballast and loaded minimum speeds
        /// are float.
        /// </summary>
        public decimal? MinAvgEconomicSpeed
        {
            get
            {

                return Entity?.MinAvgEconomicSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    // This decimal comparison ignores scale, the same as for the economic
                    // consumption figures. Assigning 12.0 over 12 leaves the stored value
                    // untouched.
                    if (!object.Equals(Entity.MinAvgEconomicSpeed, value))
                    {
                        Entity.MinAvgEconomicSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinAvgEconomicSpeed);
                }
            }
        }
        /// <summary>
        /// The loaded minimum speed is float?, matching the ballast speed rather than the decimal
        /// economic speed.
        /// </summary>
        public float? MinAvgLoadedSpeed
        {
            get
            {

                return Entity?.MinAvgLoadedSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinAvgLoadedSpeed, value))
                    {
                        Entity.MinAvgLoadedSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinAvgLoadedSpeed);
                }
            }
        }
        public DateTime? StartDate
        {
            get
            {

                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Uses the same tick-only DateTime comparison as EndDate, so a change that
                    // affects only Kind is not recorded.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        
        /// <summary>
        /// Created lazily on first access and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        private RelayCommand _viewDocumentCommand;
        public RelayCommand ViewDocumentCommand
        {
            get
            {
                // The coalescing expression assigns and returns in one step. The first read builds
                // the command bound to ViewDocument, and later reads return the cached field.
                return _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(ViewDocument));
            }
        }
        /// <summary>
        /// Opens the attachments popup for this charter. The command has no can-execute check, so
        /// it runs even when HasDocuments is false or null.
        /// </summary>
        private void ViewDocument()
        {
            // StartDate fills both CreatedDate and DeliveryDate, and EndDate fills ReDeliveryDate;
            // any of them stays null when the entity is missing or has no date.
            VoyageAttachmentParameter parameter = new VoyageAttachmentParameter()
            {
                CharterId = ChtId,
                VesselId = VesselId,
                CharterName = Company?.CmpName,
                VoyageNo = ChtChartererRef,
                CreatedDate = StartDate,
                DeliveryDate = StartDate,
                ReDeliveryDate = EndDate,
                Type = CharterType,
                ParentId = ID,
                IsFromCharterCruise = true
            };
            // Navigation goes through the current NavigationContext, so the popup is tied to the
            // screen that hosts this item.
            VMService.ModuleNavigationService.VoyageReporting.NavigateAttachmentsPopupView(NavigationContext,
                parameter);
        }

        /// <summary>
        /// Unlike the entity-backed properties, VesselId lives on the wrapper itself and works with
        /// no entity wrapped. It never calls AddConditionalIsDirty, so setting it does not mark the
        /// record as changed.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // There is no equality check here: every assignment stores the value and raises a
                // notification, even when the id is unchanged.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
