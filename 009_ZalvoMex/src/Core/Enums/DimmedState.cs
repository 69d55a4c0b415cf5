namespace ZalvoMex.Core.Enums
{
    public enum DimmedState
    {
        None,
        Dimmed,
    }
}
