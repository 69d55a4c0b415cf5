namespace Formula.Domain
{
    /// <summary>
    /// Account center a user belongs to.
    /// </summary>
    public enum NPCenterType
    {
    }
}
