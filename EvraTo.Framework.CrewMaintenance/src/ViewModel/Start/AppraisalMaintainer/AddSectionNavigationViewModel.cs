/*
 * Backs the dialog that adds a new appraisal section or edits an existing one. Refresh picks the
 * mode from the start parameter: a SharedData entity means edit, carried out on a copy of that
 * entity, while a null entity means add with a blank section. The save command is enabled only
 * while the navigation context is dirty. Saving validates the section, sends it through the
 * messenger under the AddEditSection token, paired with the original's unique id or with null for
 * a new section, and then closes the dialog.
 */
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{

public class AddSectionNavigationViewModel : BaseNavigationViewModel
{
    #region Fields
    /// <summary>
    /// Stays Add unless Refresh enters edit mode. The add branch does not reset it.
    /// </summary>
    private string _buttonLabel = "Add";
    /// <summary>
    /// Holds the entity passed in for editing, or null when adding. Save uses it to decide which
    /// unique id to send.
    /// </summary>
    private SharedData<AppraisalItemSectionsResponse> _sharedData;
    private CrewMaintenanceStartParameter _refreshParameter;
    private AppraisalItemSectionsResponseViewModel _sectionDetail;
    private RelayCommand _saveCommand;
    #endregion Fields

    #region Properties
    public CrewMaintenanceStartParameter RefreshParameter
    {
        get { return _refreshParameter; }
        set { Set(() => RefreshParameter, ref _refreshParameter, value); }
    }
    public AppraisalItemSectionsResponseViewModel SectionDetail
    {
        get { return _sectionDetail; }
        set { Set(() => SectionDetail, ref _sectionDetail, value); }
    }

    public string ButtonLabel
    {
        get { return _buttonLabel; }
        set { Set(() => ButtonLabel, ref _buttonLabel, value); }
    }

    public RelayCommand SaveCommand
    {
        get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
    }
    #endregion Properties

    #region Constructor
    public AddSectionNavigationViewModel()
        : base("", "")
    {
        if (IsInDesignMode)
        {
            // Design mode attaches a design navigation context first, so the sample section built
            // below has a context to bind to.
            HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            GetDesignTimeData();
        }
    }
    #endregion Constructor

    #region Protected Methods
    protected override void Refresh(object parameter)
    {
        RefreshParameter = parameter as CrewMaintenanceStartParameter;
        // A null parameter, or a shared entity of another type, matches neither branch and leaves
        // SectionDetail unchanged.
        if (RefreshParameter != null && RefreshParameter.SharedEntity!=null && RefreshParameter.SharedEntity is SharedData<AppraisalItemSectionsResponse>)
        {
            _sharedData = (SharedData<AppraisalItemSectionsResponse>)RefreshParameter.SharedEntity;
            Description = Title = "Edit Section";
            ButtonLabel = "Save";
            // Edits go to a clone, so the shared original stays untouched until whoever receives
            // the saved message applies them.
            SectionDetail = new AppraisalItemSectionsResponseViewModel(GetCloneEntity(_sharedData.Data), NavigationContext);
        }
        else if (RefreshParameter != null && RefreshParameter.SharedEntity == null)
        {
            _sharedData = null;
            Description = Title = "Add Section";
            SectionDetail = new AppraisalItemSectionsResponseViewModel(NavigationContext);
        }

        if (SectionDetail != null)
        {
            // Property changes on the section re-evaluate whether Save is enabled.
            SectionDetail.PropertyChanged += OnPropertyChanged;
        }
    }

    public override void RaiseCommandChanges()
    {
        _saveCommand?.RaiseCanExecuteChanged();
        base.RaiseCommandChanges();
    }


    private void OnPropertyChanged(object sender, PropertyChangedEventArgs eArgs)
    {
        RaiseCommandChanges();
    }

    #endregion Protected Methods

    #region Private Methods

    private void GetDesignTimeData()
    {
        RefreshParameter = new CrewMaintenanceStartParameter()
        {
            AppraisalTitle = "Appraisal Form 001",
            Version = "Version 1.2",
            Scale = "0 - 6",
        };
        SectionDetail = new AppraisalItemSectionsResponseViewModel(new AppraisalItemSectionsResponse()
        {
            Description = "Understanding engagement in, and contribution to the company values and development of business.",
            Title = "Commitment to Company Values"
        }
        , NavigationContext);
    }

    private bool CanSave()
    {
        // Save is enabled only while the navigation context reports unsaved changes.
        return NavigationContext != null && NavigationContext.IsDirty;
    }

    private void Save()
    {
        // An invalid section keeps the dialog open and sends nothing.
        if (SectionDetail != null && SectionDetail.Validate())
        {
            if (_sharedData != null)
            {
                // Passing the original UniqueId lets the receiver match the edited section. The
                // null id in the other branch marks the section as new.
                Messenger.Default.Send<SharedData<AppraisalItemSectionsResponse>>(new SharedData<AppraisalItemSectionsResponse>(SectionDetail.Entity, _sharedData.UniqueId), "AddEditSection");
            }
            else
            {
                Messenger.Default.Send<SharedData<AppraisalItemSectionsResponse>>(new SharedData<AppraisalItemSectionsResponse>(SectionDetail.Entity, null), "AddEditSection");
            }
            CloseAfterSave();
        }
    }

    private AppraisalItemSectionsResponse GetCloneEntity(AppraisalItemSectionsResponse entity)
    {
        // Copies only the eight listed properties into a new instance. Anything else on the entity
        // is not carried over to the copy.
        return new AppraisalItemSectionsResponse()
        {
            AihId = entity.AihId,
            AfmId = entity.AfmId,
            Title = entity.Title,
            Description = entity.Description,
            KnowledgeDescription = entity.KnowledgeDescription,
            SkillDescription = entity.SkillDescription,
            SortOrder = entity.SortOrder,
            IsDeleted = entity.IsDeleted
        };
    }
    #endregion Private Methods

    #region Public Methods
    public override void Cleanup()
    {
        // Drops the command and unhooks the section handler before cleaning up the section itself
        // and clearing the parameter.
        _saveCommand = null;
        if (SectionDetail != null)
        {
            SectionDetail.PropertyChanged -= OnPropertyChanged;

            SectionDetail.Cleanup();
            SectionDetail = null;
        }
        RefreshParameter = null;
        base.Cleanup();
    }
    #endregion Public Methods
}

}
