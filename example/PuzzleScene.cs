/*
 * Provides the puzzle tile prefab, a Button with an ImageView and a "t" Text child, and builds the
 * Puzzle scene. That scene is a PtManager with nine point transforms.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The "Puzzle" scene and its tile, which the scene loads from Resources as "img".</summary>
    static class PuzzleScene
    {
        public static GameObject Tile()
        {
            GameObject tile = new GameObject("img");
            tile.AddComponent<Button>();
            ImageView view = tile.AddComponent<ImageView>();
            view.t = Ui.Add<Text>("t", tile.transform);
            return Host.Prefab(tile);
        }

        public static void Build()
        {
            Transform canvas = new GameObject("Canvas").transform;
            PtManager manager = Ui.Add<PtManager>("PtManager", canvas);
            manager.points = new Transform[9];
            for (int i = 0; i < 9; i++)
                manager.points[i] = Ui.Obj("point" + i, manager.transform, i % 3 * 110, -(i / 3) * 110).transform;
            Ui.Fill(manager);
        }
    }
}
