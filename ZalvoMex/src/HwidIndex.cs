/*
 * Holds a fixed uint seed and a uint-to-uint dictionary.
 */
using System.Collections.Generic;

public class HwidIndex {
    private readonly uint _seed; private readonly Dictionary<uint, uint> _map; }
