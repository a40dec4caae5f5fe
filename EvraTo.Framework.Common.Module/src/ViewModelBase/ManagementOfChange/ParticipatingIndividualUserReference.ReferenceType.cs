/*
 * Keeps a user reference's type and picks a tag colour string from it; Cleanup clears the
 * involvement navigation references.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange {
  public partial class ParticipatingIndividualUserReference : BaseViewModel {
    public string InvolvementTagColor {
      get { return _involvementTagColor; }
      set { Set(() => InvolvementTagColor, ref _involvementTagColor, value); }
    }
    public string ReferenceType {
      get { return _referenceType; }
      set {
        // The colour changes only when ReferenceType changes to exactly "Task" or "Stakeholder"
        // (case-sensitive); any other value keeps the previous colour.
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

    public override void Cleanup() {
      // Both command references are cleared before base.Cleanup runs.
      _involvementNavigationCommand = null;
      CloseAndNavigateToInvolvement = null;
      base.Cleanup();
    }

  }
}
