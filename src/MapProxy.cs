/*
 * Builds one Map per GameRoot map name, makes the first current and unlocks the first two. It also
 * reports the highest level reached in any mode on any map. GameRoot must exist and list at least
 * two names.
 */
using System.Collections.Generic;
public class MapProxy
{
    public static MapProxy Instance;

    public Map currentMap;
    public List<Map> MapList = new List<Map>();

    public int MaxAllLevel
    {
        get
        {
            // Takes the largest of the four per-mode maxima across all maps, and 0 when there are
            // none; kill 3 and bomb 5 on one map with rescue 4 on another gives 5.
            int max = 0;
            for (int i = 0; i < MapList.Count; i++)
            {
                if (MapList[i].MaxKillLevel >= max)
                {
                    max = MapList[i].MaxKillLevel;
                }
                if (MapList[i].MaxBombLevel >= max)
                {
                    max = MapList[i].MaxBombLevel;
                }
                if (MapList[i].MaxLifeLevel >= max)
                {
                    max = MapList[i].MaxLifeLevel;
                }
                if (MapList[i].MaxRescueLevel >= max)
                {
                    max = MapList[i].MaxRescueLevel;
                }
            }
            return max;
        }
    }

    public MapProxy()
    {
        Instance = this;
        for (int i = 0; i < GameRoot.Instance.MapName.Length; i++)
        {
            Map map = new Map(i, GameRoot.Instance.MapName[i]);
            MapList.Add(map);
        }
        currentMap = MapList[0];

        MapList[1].Locked = false;
        currentMap.Locked = false;
    }
}
