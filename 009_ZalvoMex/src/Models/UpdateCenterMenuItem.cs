namespace ZalvoMex.Models {
    /// <summary>
    /// Menu item showing the update task status.
    /// </summary>
    public class UpdateCenterMenuItem : PurpleBadgedMenuItem {
        private UpdateTaskStatus _updateTaskStatus;
    }
}
