using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Localization.Resource;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts.BusinessEntities.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.DataServices.Shared;
//DataServiceProvider Namespace as per Dataservice reference
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common.Sdcontracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps OrderFreightEntityDetails for editing. Every property reads and writes through Entity.
    /// With no Entity, the getters return null, 0 or default(DateTime), and the setters ignore the
    /// value.
    /// </summary>
    public class OrderFreightEntityDetailsViewModel : BaseEntityWrapper<OrderFreightEntityDetails>
    {
        /// <summary>
        /// Extra callback that RaiseCommandChanges runs before the base refresh, so an owning
        /// screen can requery its own commands. Cleanup clears it.
        /// </summary>
        public Action RaiseCommandChange;

        #region Public Properties

        public string OfhId
        {
            get
            {
                if (Entity != null)
                    return Entity.OfhId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the entity dirty. PropertyChanged below is raised
                    // even when the value is unchanged.
                    if (!Object.Equals(Entity.OfhId, value))
                    {
                        Entity.OfhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfhId);
                }
            }
        }
        public string OtdHouseAwb
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdHouseAwb;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdHouseAwb, value))
                    {
                        Entity.OtdHouseAwb = value;
                        AddConditionalIsDirty();
                        // The house AWB, master AWB, notes, pieces, volume, weight and transport
                        // mode setters refresh commands. The id and updated-by/on setters do not.
                        OnOtdHouseAwbChanged();
                    }
                    RaisePropertyChanged(() => OtdHouseAwb);
                }
            }
        }
        public string OtdId
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdId, value))
                    {
                        Entity.OtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtdId);
                }
            }
        }
        public string OtdMasterAwb
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdMasterAwb;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdMasterAwb, value))
                    {
                        Entity.OtdMasterAwb = value;
                        AddConditionalIsDirty();
                        OnOtdMasterAwbChanged();
                    }
                    RaisePropertyChanged(() => OtdMasterAwb);
                }
            }
        }
        public string OtdNotes
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdNotes;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdNotes, value))
                    {
                        Entity.OtdNotes = value;
                        AddConditionalIsDirty();
                        OnOtdNotesChanged();
                    }
                    RaisePropertyChanged(() => OtdNotes);
                }
            }
        }
        /// <summary>
        /// Returns 0 when there is no Entity, and the pieces rule treats 0 as missing.
        /// </summary>
        public int OtdPieces
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdPieces;
                return 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both ints and compares them by value, so setting the
                    // same count does not mark the entity dirty.
                    if (!Object.Equals(Entity.OtdPieces, value))
                    {
                        Entity.OtdPieces = value;
                        AddConditionalIsDirty();
                        OnOtdPiecesChanged();
                    }
                    RaisePropertyChanged(() => OtdPieces);
                }
            }
        }
        public string OtdUpdatedBy
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdUpdatedBy;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdUpdatedBy, value))
                    {
                        Entity.OtdUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtdUpdatedBy);
                }
            }
        }
        public DateTime OtdUpdatedOn
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdUpdatedOn;
                return default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdUpdatedOn, value))
                    {
                        Entity.OtdUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtdUpdatedOn);
                }
            }
        }
        public decimal OtdTotalCbm
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdTotalCbm;
                return 0m;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdTotalCbm, value))
                    {
                        Entity.OtdTotalCbm = value;
                        AddConditionalIsDirty();
                        // The handler rounds and writes the result back through this setter. That
                        // second pass sees a changed value, rounds again to the same number and
                        // stops, because the Equals check then matches. Example: 1.23456 is
                        // stored, then replaced by 1.23.
                        OnOtdTotalCbmChanged();
                    }
                    RaisePropertyChanged(() => OtdTotalCbm);
                }
            }
        }
        public decimal OtdWeight
        {
            get
            {
                if (Entity != null)
                    return Entity.OtdWeight;
                return 0m;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OtdWeight, value))
                    {
                        Entity.OtdWeight = value;
                        AddConditionalIsDirty();
                        // Uses the same round-and-write-back as volume. Math.Round here uses
                        // banker's rounding: 2.345 becomes 2.34 and 2.355 becomes 2.36. A weight
                        // of 0.004 becomes 0.00 and then fails the weight rule.
                        OnOtdWeightChanged();
                    }
                    RaisePropertyChanged(() => OtdWeight);
                }
            }
        }
        public string TmdId
        {
            get
            {
                if (Entity != null)
                    return Entity.TmdId;
                return null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmdId, value))
                    {
                        Entity.TmdId = value;
                        AddConditionalIsDirty();
                        OnTmdIdChanged();
                    }
                    RaisePropertyChanged(() => TmdId);
                }
            }
        }

        #endregion

        #region  Constructors


        /// <summary>
        /// Wraps an existing entity with dirty tracking started.
        /// </summary>
        public OrderFreightEntityDetailsViewModel(OrderFreightEntityDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the base's third argument for a supplied entity. The constructors that
        /// build a new OrderFreightEntityDetails pass true.
        /// </summary>
        public OrderFreightEntityDetailsViewModel(OrderFreightEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validation rules are registered only through the constructors that call this.
            OnInitialised();
        }

        public OrderFreightEntityDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        public OrderFreightEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderFreightEntityDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Calls the base's parameterless constructor and registers no validation rules.
        /// </summary>
        public OrderFreightEntityDetailsViewModel()
        { }

        #endregion

        #region functions


        /// <summary>
        /// Each rule is keyed by the property name taken from the lambda, so renaming a property
        /// keeps its rule attached. A rule returns null when the value is valid. House AWB, notes
        /// and volume have no rule.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => OtdMasterAwb), () =>
            {
                // Null, empty and whitespace-only text all count as missing.
                if (string.IsNullOrWhiteSpace(OtdMasterAwb))
                {
                    return "Master AWB / reference number is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => TmdId), () =>
            {
                if (string.IsNullOrWhiteSpace(TmdId))
                {
                    return "Transport mode is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => OtdWeight), () =>
            {
                // Only exactly zero fails here. Negative weights pass this rule.
                if (OtdWeight == 0)
                {
                    return "Weight is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => OtdPieces), () =>
            {
                // Only exactly zero fails here. Negative counts pass this rule.
                if (OtdPieces == 0)
                {
                    return "Pieces are mandatory.";
                }
                return null;
            });
        }

        protected override string GetSuccessCreateMessage(OrderFreightEntityDetails entity)
        {
            return "Freight details saved successfully.";
        }

        protected override string GetSuccessSaveMessage(OrderFreightEntityDetails entity)
        {
            return "Freight details updated successfully.";
        }

        protected async override Task<UpdateResponse<OrderFreightEntityDetails>> ExecuteSave(OrderFreightEntityDetails entity, System.Threading.CancellationToken token)
        {
            // Set on the outgoing entity before the call is made.
            entity.RefetchAfterSave = true;
            var result = await VMService.DataService.PurchasingDataserviceAPI.SaveFreightOrderTransportDetails(entity, token);
            // Success is reported only when both the reply and its Result are non-null. A null
            // reply reports failure instead of throwing. Exceptions from the call propagate to the
            // caller.
            return new UpdateResponse<OrderFreightEntityDetails>() { OperationSuccess = result?.Result != null };
        }

        /// <summary>
        /// The owner's callback runs before the base refresh.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange();
            }
            base.RaiseCommandChanges();
        }

        private void OnInitialised()
        {
            AddValidationRules();
        }

        private void OnOtdHouseAwbChanged()
        {
            RaiseCommandChanges();
        }
        private void OnOtdMasterAwbChanged()
        {
            RaiseCommandChanges();
        }
        private void OnOtdNotesChanged()
        {
            RaiseCommandChanges();
        }
        private void OnOtdPiecesChanged()
        {
            RaiseCommandChanges();
        }
        private void OnOtdTotalCbmChanged()
        {
            OtdTotalCbm = Math.Round(OtdTotalCbm, 2);
            RaiseCommandChanges();
        }
        private void OnOtdWeightChanged()
        {
            OtdWeight = Math.Round(OtdWeight, 2);
            RaiseCommandChanges();
        }
        private void OnTmdIdChanged()
        {
            RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            // Dropping the delegate stops later changes from calling into the owner and releases
            // this object's reference to it.
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
