namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// Dialog states that UpdateDialogStatus passes to the benchmark dialog.
    /// </summary>
    public enum BenchmarkDialogStatus
    {
        Exit,
        Loading,
        Running
    }
}
