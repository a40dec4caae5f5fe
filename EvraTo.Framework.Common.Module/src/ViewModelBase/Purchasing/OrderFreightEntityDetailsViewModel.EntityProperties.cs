/*
 * Exposes the fields of an OrderFreightEntityDetails as bindable properties that read from and
 * write to the wrapped Entity, and sets up the view model through constructors that either wrap a
 * given entity or create a new one. A setter stores a changed value, asks the base to mark the
 * entity dirty, may run a per-field hook, and then raises PropertyChanged. Each hook ends in
 * RaiseCommandChanges, which the other part overrides to call the RaiseCommandChange callback
 * before the base; the volume and weight hooks first round their value to two places. Validation
 * rules from the other part are attached only when a constructor runs OnInitialised.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.DataServices.Shared;
//DataServiceProvider Namespace as per Dataservice reference

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps OrderFreightEntityDetails for editing. Every property reads and writes through Entity.
    /// With no Entity, the getters return null, 0 or default(DateTime), and the setters ignore the
    /// value.
    /// </summary>
    public partial class OrderFreightEntityDetailsViewModel : BaseEntityWrapper<OrderFreightEntityDetails>
    {

        #region Public Properties

        public string OfhId
        {
            get
            {
                // Entity is checked on every read, so a binding made before an entity is attached
                // reads null, and later reads pick up the entity once it is there.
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
                        // Runs after the new value is stored, so the entity already holds it when
                        // AddConditionalIsDirty runs.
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
                        // The hook runs before PropertyChanged, so command state is refreshed
                        // before bindings re-read the count.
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

        /// <summary>
        /// Creates the view model around a new entity with dirty tracking started; the chained
        /// overload registers the validation rules.
        /// </summary>
        public OrderFreightEntityDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        public OrderFreightEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OrderFreightEntityDetails(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor has already stored the entity, and the rules are closures that
            // read the properties when they run, so they always check the current values.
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
        /// The entity argument is not read; every create reports the same text.
        /// </summary>
        protected override string GetSuccessCreateMessage(OrderFreightEntityDetails entity)
        {
            return "Freight details saved successfully.";
        }

        /// <summary>
        /// Also fixed text, whatever the entity holds.
        /// </summary>
        protected override string GetSuccessSaveMessage(OrderFreightEntityDetails entity)
        {
            return "Freight details updated successfully.";
        }

        /// <summary>
        /// Called from the constructors that pass an entity or build one; the parameterless
        /// constructor skips it.
        /// </summary>
        private void OnInitialised()
        {
            AddValidationRules();
        }

        /// <summary>
        /// Each of these hooks ends in RaiseCommandChanges, whose override in the other part
        /// invokes the RaiseCommandChange callback and then the base, so the callback holder hears
        /// of every real edit to these fields.
        /// </summary>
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
            // Math.Round on decimal rounds half to even. Setting 1.234 stores it, marks dirty and
            // runs this hook, which assigns 1.23 back through the setter; that inner set stores
            // 1.23 and calls the hook again, whose assignment of 1.23 now equals the stored value,
            // so the chain stops. PropertyChanged and the command refresh are therefore raised
            // more than once for that single edit.
            OtdTotalCbm = Math.Round(OtdTotalCbm, 2);
            RaiseCommandChanges();
        }
        private void OnOtdWeightChanged()
        {
            // Same rounding as the volume: 12.345 becomes 12.34 and 12.355 becomes 12.36, and an
            // entry that rounds to 0.00 then fails the weight rule.
            OtdWeight = Math.Round(OtdWeight, 2);
            RaiseCommandChanges();
        }
        private void OnTmdIdChanged()
        {
            RaiseCommandChanges();
        }

        #endregion
    }
}
