namespace FolderVisualizer.BehaviorPatterns
{
    /// <summary>
    /// Each sender chooses the argument that goes with a message, and callbacks cast it themselves.
    /// </summary>
    public enum MediatorMessages
    {
        AllViewModelsInitialized,
        AllDrivesInitialized,
        StartScanning,
        ScanningHasStarted,
        NewEntryAdded,
        ScanningHasFinished,
        Rescan,
        FromOverviewToDetailedView,
        FolderChanged,
        ChangeFilterView,
        ViewingChart,
        ViewingList,
        DisplayDrawerInfoText,
        ShowFileInformationDialog
    }
}
