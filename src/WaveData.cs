/*
 * Collects the generator entries that make up one wave, in insertion order.
 */
using System.Collections.Generic;

public class WaveData
{
    public List<PassmonstermoveData> eGenerators = new List<PassmonstermoveData>();

    public void AddGenerator(PassmonstermoveData info)
    {
        eGenerators.Add(info);
    }
}
