// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;

namespace Inventor
{
    public enum DocumentTypeEnum
    {
        /// <summary>
        /// These numbers differ from the values of Inventor's DocumentTypeEnum, so only comparisons
        /// by member name, not by number, behave as they do in Inventor.
        /// </summary>
        kUnknownDocumentObject = 0,
        kPartDocumentObject = 1,
        kAssemblyDocumentObject = 2,
        kDrawingDocumentObject = 3
    }

    public enum EventTimingEnum
    {
        kBefore = 1,
        kAfter = 2,
        kAbort = 3
    }

    public enum HandlingCodeEnum
    {
        kEventNotHandled = 1,
        kEventHandled = 2,
        kEventCanceled = 3
    }

    [Flags]
    public enum DockingStateEnum
    {
        kFloat = 1,
        kDockTop = 2,
        kDockBottom = 4,
        kDockLeft = 8,
        kDockRight = 16
    }

    public enum SelectionPriorityEnum
    {
        kComponentPriority = 67590,
        kPartPriority = 67591,
        kBodySelectionPriority = 67592,
        kComponentSelectionPriority = 67593
    }

    public enum MemberEditScopeEnum
    {
        kEditActiveMember = 1,
        kEditAllMembers = 2
    }

    public enum AppearanceSourceTypeEnum
    {
        kMaterialAppearance = 100608,
        kOverrideAppearance = 100609,
        kPartAppearance = 100612
    }

    public enum SelectionFilterEnum
    {
        kAllEntitiesFilter = 16384,
        kAssemblyOccurrenceFilter = 16640
    }

    public enum SelectionDeviceEnum
    {
        kGraphicsWindowSelection = 1,
        kBrowserSelection = 2
    }

    [Flags]
    public enum ShiftStateEnum
    {
        kShiftNone = 0,
        kShiftKey = 1,
        kCtrlKey = 2,
        kAltKey = 4
    }

    public enum AssetTypeEnum
    {
        kAssetTypeMaterial = 1,
        kAssetTypeAppearance = 2
    }

    public enum AssetValueTypeEnum
    {
        kAssetValueTypeInvalid = 0,
        kAssetValueTypeBoolean = 1,
        kAssetValueTypeColor = 2,
        kAssetValueTypeFloat = 3,
        kAssetValueTypeTexture = 4
    }

    public enum AssetTextureTypeEnum
    {
        kTextureTypeBitmap = 1,
        kTextureTypeChecker = 2
    }

    public enum DrawingViewTypeEnum
    {
        kStandardDrawingViewType = 1,
        kSectionDrawingViewType = 2
    }

    public enum DesignProjectTypeEnum
    {
        kSingleUserMode = 36353,
        kVaultMode = 36357
    }
}
