/// <summary>
/// Instance holder for a forward and a reverse uint lookup table.
/// </summary>
internal class CrcTables {
    private uint[] _table;
    private uint[] _reverseTable;
}
