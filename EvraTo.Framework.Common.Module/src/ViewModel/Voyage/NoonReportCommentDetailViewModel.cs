/*
 * Wraps a NoonReportCommentDetail entity for editing and exposes each entity field as a notifying
 * property that marks the wrapper dirty when the value really changes. Picking a comment type
 * copies its id and name into the entity, empties the reason list and starts a background load of
 * the reasons for that category. When the load finishes, the reason whose identifier matches the
 * stored NcrId is selected again. Selecting a reason writes its identifier and description back to
 * NcrId and Reason. UpdateEngineSynopsis copies entity fields from another detail through the same
 * setters, and Cleanup drops the lookup state before base cleanup.
 */
#region Namespaces.

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.VoyageReporting;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage;

public partial class NoonReportCommentDetailViewModel : BaseEntityWrapper<NoonReportCommentDetail>
{
    #region Property(s)

    /// <summary>
    /// Each entity-backed property follows one pattern. With no Entity, the getter yields null and
    /// the setter does nothing. Otherwise the Changing hook may rewrite the value first, and the
    /// value is stored only if it then differs under object.Equals; storing it marks the wrapper
    /// conditionally dirty and runs the Changed hook. Change notification is raised even when the
    /// value was equal.
    /// </summary>
    public string PncId
    {
        get
        {
            return Entity is null ? null : Entity.PncId;
        }
        set
        {
            if (Entity is not null)
            {
                OnPncIdChanging(ref value);
                if (!object.Equals(Entity.PncId, value))
                {
                    Entity.PncId = value;
                    AddConditionalIsDirty();
                    OnPncIdChanged();
                }
                RaisePropertyChanged(() => PncId);
            }
        }
    }
    public string PosId
    {
        get
        {
            return Entity is null ? null : Entity.PosId;
        }
        set
        {
            if (Entity is not null)
            {
                OnPosIdChanging(ref value);
                if (!object.Equals(Entity.PosId, value))
                {
                    Entity.PosId = value;
                    AddConditionalIsDirty();
                    OnPosIdChanged();
                }
                RaisePropertyChanged(() => PosId);
            }
        }
    }
    public string VesId
    {
        get
        {
            return Entity is null ? null : Entity.VesId;
        }
        set
        {
            if (Entity is not null)
            {
                OnVesIdChanging(ref value);
                if (!object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }
    }
    public string SpaId
    {
        get
        {
            return Entity is null ? null : Entity.SpaId;
        }
        set
        {
            if (Entity is not null)
            {
                OnSpaIdChanging(ref value);
                if (!object.Equals(Entity.SpaId, value))
                {
                    Entity.SpaId = value;
                    AddConditionalIsDirty();
                    OnSpaIdChanged();
                }
                RaisePropertyChanged(() => SpaId);
            }
        }
    }
    public string PlkIdCommentCategory
    {
        get
        {
            return Entity is null ? null : Entity.PlkIdCommentCategory;
        }
        set
        {
            if (Entity is not null)
            {
                OnPlkIdCommentCategoryChanging(ref value);
                if (!object.Equals(Entity.PlkIdCommentCategory, value))
                {
                    Entity.PlkIdCommentCategory = value;
                    AddConditionalIsDirty();
                    OnPlkIdCommentCategoryChanged();
                }
                RaisePropertyChanged(() => PlkIdCommentCategory);
            }
        }
    }
    public string NcrId
    {
        get
        {
            return Entity is null ? null : Entity.NcrId;
        }
        set
        {
            if (Entity is not null)
            {
                OnNcrIdChanging(ref value);
                if (!object.Equals(Entity.NcrId, value))
                {
                    Entity.NcrId = value;
                    AddConditionalIsDirty();
                    OnNcrIdChanged();
                }
                RaisePropertyChanged(() => NcrId);
            }
        }
    }
    public string Comment
    {
        get
        {
            return Entity is null ? null : Entity.Comment;
        }
        set
        {
            if (Entity is not null)
            {
                OnCommentChanging(ref value);
                if (!object.Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                    OnCommentChanged();
                }
                RaisePropertyChanged(() => Comment);
            }
        }
    }
    /// <summary>
    /// Reads false when no entity is wrapped, so an empty wrapper never reports a deleted comment.
    /// </summary>
    public bool IsDeleted
    {
        get
        {
            return Entity != null ? Entity.IsDeleted : false;
        }
        set
        {
            if (Entity is not null)
            {
                OnIsDeletedChanging(ref value);
                if (!object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
    }
    public string Reason
    {
        get
        {
            return Entity is null ? null : Entity.Reason;
        }
        set
        {
            if (Entity is not null)
            {
                OnReasonChanging(ref value);
                if (!object.Equals(Entity.Reason, value))
                {
                    Entity.Reason = value;
                    AddConditionalIsDirty();
                    OnReasonChanged();
                }
                RaisePropertyChanged(() => Reason);
            }
        }
    }
    public string CommentCategory
    {
        get
        {
            return Entity is null ? null : Entity.CommentCategory;
        }
        set
        {
            if (Entity is not null)
            {
                OnCommentCategoryChanging(ref value);
                if (!object.Equals(Entity.CommentCategory, value))
                {
                    Entity.CommentCategory = value;
                    AddConditionalIsDirty();
                    OnCommentCategoryChanged();
                }
                RaisePropertyChanged(() => CommentCategory);
            }
        }
    }

    /// <summary>
    /// Gets or sets the value of SelectedType.
    /// </summary>
    public VoyageAttributeLookup SelectedType
    {
        get { return _selectedType; }
        set
        {
            // Set returns true only when the reference changed, so assigning the same lookup again
            // neither clears nor reloads the reasons.
            if (Set(() => SelectedType, ref _selectedType, value))
            {
                OnSelectedTypeChanged();
            }
        }
    }
    private VoyageAttributeLookup _selectedType;

    /// <summary>
    /// Gets or sets the value of SelectedReason.
    /// </summary>
    public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedReason
    {
        get { return _selectedReason; }
        set
        {
            // Only a non-null reason is copied out, so setting SelectedReason to null leaves NcrId
            // and Reason untouched. This is what lets the stored NcrId survive a type change and
            // be matched after the reload.
            if (Set(() => SelectedReason, ref _selectedReason, value))
            {
                if (SelectedReason is not null)
                {
                    // Example: a lookup with Identifier "R2" and Description "Engine" sets NcrId
                    // to "R2" and Reason to "Engine", and each marks dirty if it differed.
                    NcrId = SelectedReason.Identifier;
                    Reason = SelectedReason.Description;
                }
            }
        }
    }
    private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedReason;

    /// <summary>
    /// Gets or sets the value of ReasonList.
    /// </summary>
    public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ReasonList
    {
        get { return _reasonList; }
        set
        {
            Set(() => ReasonList, ref _reasonList, value);
        }
    }
    private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _reasonList;

    #endregion

    #region Constructor(s)

    /// <summary>
    /// Initializes a new instance of the <see cref="NoonReportCommentDetailViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public NoonReportCommentDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new NoonReportCommentDetail(), context, true, isStartMarkingDirty, true)
    {
        // Always starts around a fresh, empty NoonReportCommentDetail; values from another detail
        // can be copied in afterwards with UpdateEngineSynopsis.
        OnCreated();

        OnInitialised();
    }

    #endregion

    #region Method(s)

    /// <summary>
    /// Accepts only an object whose runtime type is exactly NoonReportCommentDetail, so a derived
    /// type, any other type or null leaves the wrapper unchanged. It copies the fields through the
    /// property setters, so each differing field marks dirty and notifies. It does not touch
    /// SelectedType or SelectedReason.
    /// </summary>
    public void UpdateEngineSynopsis(object param)
    {
        if (param is not null && param.GetType() == typeof(NoonReportCommentDetail))
        {
            var paramNoonReportCommentDetail = (NoonReportCommentDetail)param;

            SpaId = paramNoonReportCommentDetail.SpaId;
            PosId = paramNoonReportCommentDetail.PosId;
            VesId = paramNoonReportCommentDetail.VesId;
            PncId = paramNoonReportCommentDetail.PncId;
            PlkIdCommentCategory = paramNoonReportCommentDetail.PlkIdCommentCategory;
            Comment = paramNoonReportCommentDetail.Comment;
            NcrId = paramNoonReportCommentDetail.NcrId;
            IsDeleted = paramNoonReportCommentDetail.IsDeleted;
            CommentCategory = paramNoonReportCommentDetail.CommentCategory;
            Reason = paramNoonReportCommentDetail.Reason;
        }
    }
    /// <summary>
    /// A missing comment type or reason yields the message shown, and any selected lookup passes;
    /// returning null means the property is valid.
    /// </summary>
    void AddValidations()
    {
        AddPropertyValidation(() => SelectedType, () =>
        {
            if (SelectedType is null)
            {
                return "Comment type cannot be blank";
            }

            return null;
        });

        AddPropertyValidation(() => SelectedReason, () =>
        {
            if (SelectedReason is null)
            {
                return "Reason cannot be blank.";
            }
            return null;
        });
    }

    #endregion

    #region TypeChange Event(s)

    /// <summary>
    /// Set Selection Type
    /// </summary>
    private void OnSelectedTypeChanged()
    {
        // Nothing happens when the type is cleared, so the category fields, NcrId and Reason keep
        // their last values.
        if (SelectedType is not null)
        {
            PlkIdCommentCategory = SelectedType.PlkId;
            CommentCategory = SelectedType.Name;

            // The list is emptied in place rather than replaced, so no change is raised for
            // ReasonList and stale reasons from the previous category vanish before the reload.
            if (ReasonList is not null)
            {
                ReasonList.Clear();
            }

            // Clearing the selection makes the reason rule fail until a reason is chosen again,
            // while NcrId is kept for the re-match.
            SelectedReason = null;

            // The task is discarded rather than awaited, so the setter returns at once and the
            // reload completes later under the current cancellation token.
            var _ = SetNoonCommentCategoryReasonsAsync(SelectedType.PlkId, GetCurrentCancellationToken());
        }
    }

    async Task SetNoonCommentCategoryReasonsAsync(string commentCategoryId, CancellationToken token)
    {
        List<Lookup> response = null;
        // Busy is added before the call and removed in finally, so the busy count stays balanced
        // whether the call returns, is cancelled or throws.
        AddIsBusy();
        try
        {
            response = await VMService.DataService.VesselServiceCoreAPI.GetNoonCommentCategoryReasons(commentCategoryId, token);
        }
        catch (OperationCanceledException) { /* No action required because it is operational */ }
        finally
        {
            RemoveIsBusy();
        }

        // After a cancellation the response stays null and ReasonList keeps its previous list,
        // usually the one emptied by the type change; otherwise the response is copied into a new
        // list.
        if (response is not null)
        {
            ReasonList = new List<Lookup>(response);
        }
        
        if (ReasonList is not null && !string.IsNullOrWhiteSpace(NcrId))
        {
            // Example: with NcrId "R2" and loaded identifiers "R1" and "R2", SelectedReason
            // becomes the "R2" lookup, which writes the same id and its description back. With no
            // match the result is null and NcrId is left as it was.
            SelectedReason = ReasonList.ToList().FirstOrDefault(x => x.Identifier == NcrId);
        }
    }

    #endregion


    /// <summary>
    /// Empties the reason list object itself and then drops all three lookup references through
    /// their fields. This bypasses the setters, so no notification, copy or reload is triggered.
    /// </summary>
    public override void Cleanup()
    {
        if (_reasonList is not null)
        {
            _reasonList.Clear();
            _reasonList = null;
        }

        if (_selectedReason is not null)
        {
            _selectedReason = null;
        }

        if (_selectedType is not null)
        {
            _selectedType = null;
        }

        base.Cleanup();
    }

    /// <summary>
    /// Each Changing hook receives the value by ref so an implementation can adjust it before the
    /// equality check, and each Changed hook runs only after a real change was stored.
    /// </summary>
    partial void OnPncIdChanging(ref string value);
    partial void OnPncIdChanged();
    partial void OnPosIdChanging(ref string value);
    partial void OnPosIdChanged();
    partial void OnVesIdChanging(ref string value);
    partial void OnVesIdChanged();
    partial void OnSpaIdChanging(ref string value);
    partial void OnSpaIdChanged();
    partial void OnPlkIdCommentCategoryChanging(ref string value);
    partial void OnPlkIdCommentCategoryChanged();
    partial void OnNcrIdChanging(ref string value);
    partial void OnNcrIdChanged();
    partial void OnCommentChanging(ref string value);
    partial void OnCommentChanged();
    partial void OnIsDeletedChanging(ref bool value);
    partial void OnIsDeletedChanged();
    partial void OnReasonChanging(ref string value);
    partial void OnReasonChanged();
    partial void OnCommentCategoryChanging(ref string value);
    partial void OnCommentCategoryChanged();
}
