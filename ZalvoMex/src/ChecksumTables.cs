/// <summary>
/// Static holder for one shared uint lookup table.
/// </summary>
public static class ChecksumTables {
    private static uint[] _table;
}
