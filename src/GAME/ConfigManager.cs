/*
 * Loads the game's XML configuration from Resources and feeds each parsed document to its static
 * data holder. InitAllData loads hero types, monster info, drop rules and move paths in that
 * order, while enemy and boss generators load separately through InitEnemy. Every loader follows
 * the same pattern: load a TextAsset under "Config/", parse it with XMLParser, and pass the result
 * to an Init method.
 */
namespace GAME
{
    using UnityEngine;
    public static class ConfigManager
    {
        public static void InitAllData()
        {
            InitHeroType();

            InitMosterinfo();

            InitDropRules();

            InitMovePathDatas();
        }

        public static void InitMovePathDatas()
        {
            XMLParser xml = new XMLParser();

            // Resources.Load returns null for a missing asset, and the as-cast gives null for a
            // non-text asset, so either case skips that data without an error.
            TextAsset textAsset = Resources.Load("Config/movepaths") as TextAsset;
            if (textAsset != null)
            {
                MovePathsData.Init(xml.Parse(textAsset.text));
            }
        }

        /// <summary>
        /// Not called from InitAllData; generator data is loaded only when this is called.
        /// </summary>
        public static void InitEnemy()
        {
            Initegenerator();
        }

        public static void Initegenerator()
        {
            // One parser is reused for both files, and each file is checked on its own, so boss
            // data still loads when the enemy file is missing.
            XMLParser xml = new XMLParser();

            TextAsset textAsset = Resources.Load("Config/egenerators") as TextAsset;
            if (textAsset != null)
            {
                GeneratorsData.InitEnemys(xml.Parse(textAsset.text));
            }

            TextAsset textAsset1 = Resources.Load("Config/bgenerators") as TextAsset;
            if (textAsset1 != null)
            {
                GeneratorsData.InitBoss(xml.Parse(textAsset1.text));
            }
        }

        public static void InitHeroType()
        {
            XMLParser xml = new XMLParser();

            TextAsset textAsset = Resources.Load("Config/Herotype") as TextAsset;
            if (textAsset != null)
            {
                HeroTypeData.Init(xml.Parse(textAsset.text));
            }
        }
        public static void InitMosterinfo()
        {
            XMLParser xml = new XMLParser();

            TextAsset textAsset = Resources.Load("Config/Mosterinfo") as TextAsset;
            if (textAsset != null)
            {
                MosterinfoData.Init(xml.Parse(textAsset.text));
            }
        }
        public static void InitDropRules()
        {
            XMLParser xml = new XMLParser();

            TextAsset textAsset = Resources.Load("Config/droprules") as TextAsset;
            if (textAsset != null)
            {
                DropRulesData.Init(xml.Parse(textAsset.text));
            }
        }
        

    }
}
