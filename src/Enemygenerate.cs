/*
 * Spawns the level's enemies over time. Start picks the boss for Global.Class and the wave count
 * for its type. Update advances a per-wave clock, spawns each generator whose gentime has passed,
 * moves to the next wave after a gap, and after the last wave spawns the boss once. Generate
 * instantiates the monster prefab and passes its data to Enemy and MoveBase.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the level's waves from GeneratorsData: each entry at its gentime in its wave, waves
/// Global.waveStartTime apart, then the boss.
/// </summary>
public class Enemygenerate : MonoBehaviour
{
    public static Enemygenerate Instance;
    public Transform hitFx;//击中特效
    public Transform MonsterDeads;//死亡特效

    PassmonstermoveData boss;//本关 Boss
    int waveCount;
    int waveIndex;
    int genIndex;
    float timeMark;//本波经过的时间

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        List<PassmonstermoveData> bosses = GeneratorsData.BossGeneratorsList;
        // Class 1 picks index 0, and higher classes wrap around, e.g. Class 4 picks index 0 when
        // there are three bosses.
        boss = bosses[(Global.Class - 1) % bosses.Count];
        waveCount = GeneratorsData.getWaveCount((int)boss.Monstertype);
    }

    void Update()
    {
        if (GameDataManager.gameInfo.isGamePause || boss == null)
        {
            return;
        }
        timeMark += Time.deltaTime;
        if (waveIndex < waveCount)
        {
            List<PassmonstermoveData> gens = GeneratorsData.getEnemyGenerators(boss.Monstertype, (uint)waveIndex);
            // Several generators can be due in one frame and all spawn in it; the loop expects
            // them ordered by gentime.
            while (genIndex < gens.Count && timeMark >= gens[genIndex].gentime)
            {
                Generate(gens[genIndex++]);
            }
            //本波出完，间隔 waveStartTime 后下一波
            if (genIndex >= gens.Count && timeMark >= gens[gens.Count - 1].gentime + Global.waveStartTime)
            {
                // Resetting the clock makes each wave's gentimes relative to its own start. E.g. a
                // last gentime of 4 with waveStartTime 2 starts the next wave 6 s in.
                waveIndex++;
                genIndex = 0;
                timeMark = 0f;
            }
        }
        else if (timeMark >= boss.gentime)
        {
            Generate(boss);
            // Clearing boss stops Update through its null check, so the boss spawns exactly once.
            boss = null;
        }
    }

    void Generate(PassmonstermoveData gen)
    {
        MosterinfoData info = MosterinfoData.GetTypeData(gen.Monstertype);
        GameObject go = (GameObject)Instantiate(Resources.Load(info.Monsterprefab), gen.GetGenPos(), Quaternion.identity);
        go.GetComponent<Enemy>().InitAttrib(info, (int)gen.dropId, gen.movepost);
        // The attributes are set before the move path is chosen.
        go.GetComponent<MoveBase>().InitMovePathById((int)gen.movePathId);
    }
}
