using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange {
  /// <summary>
  /// Tags a person's Task or Stakeholder involvement with a colour and asks the owner to navigate
  /// to it.
  /// </summary>
  public class ParticipatingIndividualUserReference : BaseViewModel {

    public Action<string> CloseAndNavigateToInvolvement;

    private string _involvementTagColor;
    public string InvolvementTagColor {
      get { return _involvementTagColor; }
      set { Set(() => InvolvementTagColor, ref _involvementTagColor, value); }
    }

    private string _referenceType;
    public string ReferenceType {
      get { return _referenceType; }
      set {
        // The colour changes only when the type actually changes. Any other type keeps the
        // previous colour.
        if (Set(() => ReferenceType, ref _referenceType, value)) {
          if (value == "Task") {
            InvolvementTagColor = "#CCE4FC";
          } else if (value == "Stakeholder") {
            InvolvementTagColor = "#FFD4CC";
          }
        }
      }
    }

    public ParticipatingIndividualUserReference(INavigationContext context) : base(context) {
    }

    private RelayCommand _involvementNavigationCommand;

    public RelayCommand InvolvementNavigationCommand 
      => _involvementNavigationCommand ?? (_involvementNavigationCommand = new RelayCommand(InvolvementNavigation));

    /// <summary>
    /// The owner receives ReferenceType to pick the target. When no callback is set, the command
    /// does nothing.
    /// </summary>
    private void InvolvementNavigation() {
      if(CloseAndNavigateToInvolvement != null) {
        CloseAndNavigateToInvolvement(ReferenceType);
      }
    }

    public override void Cleanup() {
      _involvementNavigationCommand = null;
      CloseAndNavigateToInvolvement = null;
      base.Cleanup();
    }

  }
}
