/*
 * Loads the stage spawn tables from XML into static storage. Each child node holds the waves for
 * one boss id, and each wave holds a list of PassmonstermoveData. A separate flat list holds the
 * boss spawn entries. Each Init runs once. A null node returns before the flag is set, so a later
 * call can still load the data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GeneratorsData
{
	static Dictionary<int, List<WaveData>> _generators = new Dictionary<int, List<WaveData>>();
    public static List<PassmonstermoveData> BossGeneratorsList = new List<PassmonstermoveData>();
	static bool bEnemyInited = false;
	static bool bBossInited = false;
	static bool bSametype = false;
	
	public static void InitEnemys(XMLNode node)
	{
		if (bEnemyInited) {
			return;
		}
		
		if (node == null) {
			return;
		}

		PassmonstermoveData pEgenerator;
		XMLNodeList nodes = node.GetNodeList("roots>0>child");
		foreach (XMLNode child in nodes) {
			List<WaveData> wavelist = new List<WaveData>();
			XMLNodeList wavenodes = child.GetNodeList("wave");
			int bossId = Convert.ToInt32(child.GetValue("@bossid"));
			foreach (XMLNode waveChild in wavenodes) {
				WaveData waveData = new WaveData();
				XMLNodeList enemynodes = waveChild.GetNodeList("enemy");
				foreach (XMLNode enemyChild in enemynodes) {
					pEgenerator = new PassmonstermoveData();
					pEgenerator.Init(enemyChild);
					waveData.AddGenerator(pEgenerator);
				}
				
				wavelist.Add(waveData);
			}
			
			// A bossid that appears twice makes Dictionary.Add throw an ArgumentException.
			_generators.Add(bossId, wavelist);
		}
		bEnemyInited = true;
	}
	/// <summary>
	/// An unknown bossId throws KeyNotFoundException rather than returning 0.
	/// </summary>
	public static int getWaveCount(int bossId)
	{
		List<WaveData> wavelist = _generators[bossId];
		return wavelist.Count;
	}
	/// <summary>
	/// Both indexes are cast to int. A waveindex at or past the wave count throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static List<PassmonstermoveData> getEnemyGenerators(uint bossId, uint waveindex)
	{
		List<WaveData> wavelist = _generators[(int)bossId];
		WaveData wavedata = wavelist[(int)waveindex];
		return wavedata.eGenerators;
	}
	
	/// <summary>
	/// Unlike InitEnemys, each child here is a single spawn entry with no wave level.
	/// </summary>
	public static void InitBoss(XMLNode node)
	{
		if (bBossInited) {
			return;
		}
		if (node == null) {
			return;
		}
		PassmonstermoveData pEgenerator;
		XMLNodeList nodes = node.GetNodeList("roots>0>child");
		foreach (XMLNode child in nodes) {
			pEgenerator = new PassmonstermoveData();
            pEgenerator.Init(child);
            BossGeneratorsList.Add(pEgenerator);
		}
		bBossInited = true;
	}
}
