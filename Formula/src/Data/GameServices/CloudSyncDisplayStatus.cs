namespace Formula.Data.GameServices
{
    /// <summary>
    /// Cloud save sync status as shown to the user.
    /// </summary>
    public enum CloudSyncDisplayStatus
    {
    }
}
