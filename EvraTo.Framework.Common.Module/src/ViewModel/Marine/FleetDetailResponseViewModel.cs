/*
 * Wraps a FleetDetailResponse model so a view can bind to and edit FltId and Description. Each
 * setter lets a partial Changing hook rewrite the value, writes and marks the wrapper dirty only
 * on a real change, runs the Changed hook, and always raises PropertyChanged.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using GalaSoft.MvvmLight.Command;
    using Telerik.Windows.Controls;

public partial class FleetDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.FleetDetailResponse>
 {
        /// <summary>
        /// Wraps an existing response and passes false as the third base argument; unlike the
        /// context-only constructor it calls neither OnCreated nor OnInitialised.
        /// </summary>
        public FleetDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.FleetDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }


        public System.String FltId
        {
           get{ return Entity == null ? default(System.String) : Entity.FltId; }
           set 
           {
                // With no entity the set is ignored and no notification is raised.
                if(Entity != null)
                {
                    OnFltIdChanging(ref value);
                    if(!object.Equals(Entity.FltId, value))
                    {
                        Entity.FltId = value;
                        AddConditionalIsDirty();
                        OnFltIdChanged();
                    }
                    // Raised even when the value was equal, so a value rewritten by the hook is
                    // re-read.
                    RaisePropertyChanged(() => FltId);
                }
           }
        }

        public System.String Description
        {
           get{ return Entity == null ? default(System.String) : Entity.Description; }
           set 
           {
                if(Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if(!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
           }
        }

/// <summary>
/// Starts from a new, empty FleetDetailResponse and runs OnCreated, then OnInitialised.
/// </summary>
public FleetDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context,bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.FleetDetailResponse(), context,true,isStartMarkingDirty,true)
{
    this.OnCreated();
    OnInitialised();
}

    partial void OnFltIdChanging(ref System.String value);
    partial void OnFltIdChanged();
    partial void OnDescriptionChanging(ref System.String value);
    partial void OnDescriptionChanged();
}

}
