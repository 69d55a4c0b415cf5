namespace Formula.Domain
{
    /// <summary>
    /// Screen position where alarms are shown.
    /// </summary>
    public enum AlarmPosition
    {
        None,
        BottomRight,
    }
}
