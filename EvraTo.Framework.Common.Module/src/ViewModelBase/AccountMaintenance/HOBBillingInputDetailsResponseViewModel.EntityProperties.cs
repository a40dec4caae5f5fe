/*
 * Holds the string fields of the billing-line view model: codes and ids that pair with display
 * texts, and two record keys. Each property reads and writes a field of the Entity that the base
 * class holds, so the view model keeps no value of its own. The constructors decide only what that
 * Entity is, either a given one or a new empty one, and pass the isStartMarkingDirty flag on to
 * the base.
 */
using Sdcontracts;
using System;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance 
{
    /// <summary>
    /// Wraps one billing input line for binding. Every setter follows one pattern: with a null
    /// Entity it neither stores nor notifies. Otherwise it marks dirty only on a real change and
    /// raises PropertyChanged on every assignment, equal or not. A rebind with the same value
    /// therefore refreshes the screen without dirtying the record.
    /// </summary>
    public partial class HOBBillingInputDetailsResponseViewModel: BaseEntityWrapper<HOBBillingInputDetailsResponse> {

        /// <summary>
        /// The code is stored exactly as given, with no trimming or case folding, so replacing "A1"
        /// with " A1" counts as a change and marks the record dirty.
        /// </summary>
        public string AccountCode
        {
            // A missing Entity and an entity with no code both read as null, so a binding cannot
            // tell the two apart.
            get { return (Entity != null) ? Entity.AccountCode : null; }
            set {
                    if (Entity != null) {
                        // Object.Equals on strings is ordinal and case-sensitive. "ab" to "AB"
                        // counts as a change, and so does null to an empty string.
                        if (!Object.Equals(Entity.AccountCode, value)) {
                            Entity.AccountCode = value;
        						AddConditionalIsDirty();
                        }
                        // The notification is raised after the entity field is written, so a
                        // handler that reads AccountCode while reacting to it already sees the new
                        // value.
                        RaisePropertyChanged(() => AccountCode);
                    }
            }
        }

        /// <summary>
        /// The id and its display text HOBRank are separate entity fields. Setting one never
        /// touches the other, so a caller that changes the rank has to assign both to keep them
        /// matching.
        /// </summary>
        public string HOBRankId
        {
            get { return (Entity != null) ? Entity.HOBRankId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBRankId, value)) {
                            Entity.HOBRankId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBRankId);
                    }
            }
        }

        /// <summary>
        /// Category, nationality and service type split the same way as rank: the id here and the
        /// text in HOBCategory are written by separate setters, and neither setter reads the other.
        /// </summary>
        public string HOBCategoryId
        {
            get { return (Entity != null) ? Entity.HOBCategoryId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBCategoryId, value)) {
                            Entity.HOBCategoryId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBCategoryId);
                    }
            }
        }

        public string HOBNationalityId
        {
            get { return (Entity != null) ? Entity.HOBNationalityId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBNationalityId, value)) {
                            Entity.HOBNationalityId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBNationalityId);
                    }
            }
        }

        public string ServiceTypeId
        {
            get { return (Entity != null) ? Entity.ServiceTypeId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.ServiceTypeId, value)) {
                            Entity.ServiceTypeId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => ServiceTypeId);
                    }
            }
        }

        /// <summary>
        /// This free text passes through unchanged. Clearing a value that started as null to an
        /// empty string therefore marks the record dirty, even though the screen looks the same.
        /// </summary>
        public string VesselAux
        {
            get { return (Entity != null) ? Entity.VesselAux : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.VesselAux, value)) {
                            Entity.VesselAux = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => VesselAux);
                    }
            }
        }

        /// <summary>
        /// Holds whatever text was last assigned, even after HOBRankId moves to a different rank,
        /// because nothing here derives it from the id.
        /// </summary>
        public string HOBRank
        {
            get { return (Entity != null) ? Entity.HOBRank : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBRank, value)) {
                            Entity.HOBRank = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBRank);
                    }
            }
        }

        public string HOBCategory
        {
            get { return (Entity != null) ? Entity.HOBCategory : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBCategory, value)) {
                            Entity.HOBCategory = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBCategory);
                    }
            }
        }

        public string HOBNationality
        {
            get { return (Entity != null) ? Entity.HOBNationality : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBNationality, value)) {
                            Entity.HOBNationality = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBNationality);
                    }
            }
        }

        public string ServiceType
        {
            get { return (Entity != null) ? Entity.ServiceType : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.ServiceType, value)) {
                            Entity.ServiceType = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => ServiceType);
                    }
            }
        }

        /// <summary>
        /// HBI_ID and HVS_ID are settable keys like any other field, so assigning a new value on a
        /// loaded line counts as an ordinary edit and marks it dirty.
        /// </summary>
        public string HBI_ID
        {
            get { return (Entity != null) ? Entity.HBI_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HBI_ID, value)) {
                            Entity.HBI_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HBI_ID);
                    }
            }
        }

        /// <summary>
        /// The currency id is kept as text, and nothing here checks it against the amounts held in
        /// the other part of the class.
        /// </summary>
        public string HOBCurId
        {
            get { return (Entity != null) ? Entity.HOBCurId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HOBCurId, value)) {
                            Entity.HOBCurId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HOBCurId);
                    }
            }
        }

        /// <summary>
        /// Only HVS_ID is announced when it changes. IsDocumentId, which the other part computes
        /// from this same field, gets no notification of its own, so a binding to it shows the new
        /// value only when it reads again.
        /// </summary>
        public string HVS_ID
        {
            get { return (Entity != null) ? Entity.HVS_ID : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.HVS_ID, value)) {
                            Entity.HVS_ID = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => HVS_ID);
                    }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public HOBBillingInputDetailsResponseViewModel(HOBBillingInputDetailsResponse entity, INavigationContext context) : this(entity, context,true) {
        }
        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true in the
        /// constructors that create a new entity.
        /// </summary>
        public HOBBillingInputDetailsResponseViewModel(HOBBillingInputDetailsResponse entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        

        /// <summary>
        /// Defaults isStartMarkingDirty to true and chains to the constructor that builds a new
        /// empty entity, so the setters work from the start.
        /// </summary>
        public HOBBillingInputDetailsResponseViewModel(INavigationContext context) : this(context,true) {
        }

        /// <summary>
        /// Creates a fresh HOBBillingInputDetailsResponse to wrap, so the setters take effect from
        /// the start.
        /// </summary>
        public HOBBillingInputDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HOBBillingInputDetailsResponse(),  context, true, isStartMarkingDirty, true) {
        }
        /// <summary>
        /// Sets nothing itself. While Entity is null, every getter returns null and every setter is
        /// ignored.
        /// </summary>
        public HOBBillingInputDetailsResponseViewModel() {
        }
    }
}
