/*
 * Maps string keys to uint values through a read-only dictionary reference.
 */
using System.Collections.Generic;

public class HwidCache {
    private readonly Dictionary<string, uint> _entries; }
