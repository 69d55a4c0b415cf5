/*
 * What a progress display shows: bare progress, sizes, file or package counts, or their
 * level-update forms.
 */
namespace ZalvoMex.Models {
    public enum ProgressDisplayType {
        None,
        OnlyProgress,
        ProgressCapacity,
        DownloadCapacity,
        FileCount,
        RequirementPackageCount,
        LevelUpdateDownloadCapacity,
        LevelUpdateFileCount
    }
}
