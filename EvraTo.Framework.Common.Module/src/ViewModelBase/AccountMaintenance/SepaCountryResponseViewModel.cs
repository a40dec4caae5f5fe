/*
 * Wraps a SepaCountryResponse for binding, exposing four string properties that read from and
 * write straight through to the wrapped entity. Each setter does nothing when no entity is
 * wrapped. It calls AddConditionalIsDirty only when the value differs from the stored one, and
 * raises a change notification on every assignment. The constructors either wrap a supplied entity
 * or create a new SepaCountryResponse, and pass false or true as the third BaseEntityWrapper
 * argument to match.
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
    public class SepaCountryResponseViewModel: BaseEntityWrapper<SepaCountryResponse> {

        /// <summary>
        /// The getter yields null instead of throwing when Entity is null, and the setter then
        /// drops the value without notifying.
        /// </summary>
        public string CntDesc
        {
            get { return (Entity != null) ? Entity.CntDesc : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CntDesc, value)) {
                            Entity.CntDesc = value;
        						// Object.Equals copes with null on either side: setting null over
        						// null is no change, but setting "X" over null is.
        						AddConditionalIsDirty();
                        }
                        // Raised even when the value was unchanged, so bound views re-read the
                        // property after any set while an entity is wrapped.
                        RaisePropertyChanged(() => CntDesc);
                    }
            }
        }

        public string SpcId
        {
            get { return (Entity != null) ? Entity.SpcId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.SpcId, value)) {
                            Entity.SpcId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => SpcId);
                    }
            }
        }

        public string CntId
        {
            get { return (Entity != null) ? Entity.CntId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CntId, value)) {
                            Entity.CntId = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CntId);
                    }
            }
        }

        public string CntIso
        {
            get { return (Entity != null) ? Entity.CntIso : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CntIso, value)) {
                            Entity.CntIso = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => CntIso);
                    }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true and passes false as the third base argument, as the
        /// supplied entity already exists.
        /// </summary>
        public SepaCountryResponseViewModel(SepaCountryResponse entity, INavigationContext context) : this(entity, context,true) {
        }
        public SepaCountryResponseViewModel(SepaCountryResponse entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        

        public SepaCountryResponseViewModel(INavigationContext context) : this(context,true) {
        }

        /// <summary>
        /// Wraps a newly created, empty SepaCountryResponse and passes true as the third base
        /// argument, where the entity-taking constructors pass false.
        /// </summary>
        public SepaCountryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SepaCountryResponse(),  context, true, isStartMarkingDirty, true) {
        }
        /// <summary>
        /// Supplies no entity, so the getters' null checks are what keep the properties usable.
        /// </summary>
        public SepaCountryResponseViewModel() {
        }
    }
}
