/*
 * Mutable progress state: overall and download progress as doubles, and downloaded and total sizes
 * as text. File counts and requirement package counts come as done-and-total pairs, with separate
 * level update sizes and file counts. It also holds display types, a download-completed flag and
 * the update type.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    public interface IProgressContext
    {
        double Progress { get; set; }

        double DownloadProgress { get; set; }

        string DownloadedSizeText { get; set; }

        string TotalDownloadSizeText { get; set; }

        string LevelUpdateDownloadedSizeText { get; set; }

        string LevelUpdateTotalDownloadSizeText { get; set; }

        bool IsDownloadCompleted { get; set; }

        long FileCount { get; set; }

        long TotalFileCount { get; set; }

        long LevelUpdateFileCount { get; set; }

        long LevelUpdateTotalFileCount { get; set; }

        int RequirementPackageCount { get; set; }

        int TotalRequirementPackageCount { get; set; }

        ProgressDisplayType ProgressDisplayType { get; set; }

        ProgressDisplayType DownloadProgressDisplayType { get; set; }

        UpdateType UpdateType { get; set; }
    }
}
