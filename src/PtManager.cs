/*
 * An eight-tile sliding puzzle on a 3 by 3 grid. Start spawns nine tiles from the "img" resource
 * at the points transforms, deals ids 1 to 9 at random and hides tile 9 as the empty cell.
 * ImageViews[X][Y] maps cells to tiles. Click moves a tile only when it borders the empty cell,
 * swapping their positions and grid coordinates. Update counts elapsed seconds, and CheckSucceed,
 * run after each move, stops the count once the tiles read 1 to 9 row by row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PtManager : MonoBehaviour {
    public static PtManager Instance;
    public Transform[] points;
    /// <summary>
    /// Tiles in spawn order, with index i at point i, unlike ImageViews, which tracks current
    /// cells.
    /// </summary>
    private readonly ImageView[] btns = new ImageView[9];
    private ImageView[][] ImageViews;
    private ImageView LastImage;
    /// <summary>
    /// Filled with 1 to 9 in Awake and drained as tiles are dealt.
    /// </summary>
    private readonly List<int> ids = new List<int>();
    public Text txtCurrent, txtBest;
    float bestTimer;
    float timer;
    void Awake() {
        Instance = this;
        // Jagged 3 by 3 array indexed [X][Y], column first.
        ImageViews = new ImageView[3][];
        for (int i = 0; i < ImageViews.Length; i++) {
            ImageViews[i] = new ImageView[3];
        }
        for (int i = 1; i < 10; i++) {
            this.ids.Add(i);
        }
    }
    void Start() {
        for (int i = 0; i < 9; i++) {
            GameObject go = GameObject.Instantiate(Resources.Load("img")) as GameObject;
            go.transform.position = points[i].position;
            go.transform.rotation = points[i].rotation;
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;
            ImageView view = go.GetComponent<ImageView>();
            // Point index i maps to row Y = i/3 and column X = i%3; for example, point 5 gets X 2,
            // Y 1.
            if (i <= 8 && i >= 6) {
                view.Y = 2;
            }
            else if (i <= 5 && i >= 3) {
                view.Y = 1;
            }
            else if (i <= 2) {
                view.Y = 0;
            }
            if (i == 0 || i == 3 || i == 6) {
                view.X = 0;
            }
            else if (i == 1 || i == 4 || i == 7) {
                view.X = 1;
            }
            else if (i == 2 || i == 5 || i == 8) {
                view.X = 2;
            }
            // Draws the ids 1 to 9 with no repeats.
            int temp = Random.Range(0, ids.Count);
            int id = ids[temp];
            ids.RemoveAt(temp);
            view.Init(id);
            btns[i] = view;
        }
        // A deal with an odd count of inversions among tiles 1 to 8 cannot be finished; swapping
        // two tiles in the first row makes it even.
        int inversions = 0;
        for (int i = 0; i < 9; i++) {
            for (int j = i + 1; j < 9; j++) {
                // Tile 9 is the blank and is left out of the count; an order starting 2, 1 and
                // otherwise ascending has one inversion, which triggers the swap.
                if (btns[i].Id != 9 && btns[j].Id != 9 && btns[i].Id > btns[j].Id) {
                    inversions++;
                }
            }
        }
        if (inversions % 2 == 1) {
            // If the blank sits at index 0 or 1, the tile at index 2 stands in, so two non-blank
            // tiles are swapped. Only ids and labels change, not X and Y.
            ImageView a = btns[btns[0].Id == 9 ? 2 : 0];
            ImageView b = btns[btns[1].Id == 9 ? 2 : 1];
            int id = a.Id;
            a.Id = b.Id;
            b.Id = id;
            a.t.text = a.Id.ToString();
            b.t.text = b.Id.ToString();
        }
        // Init must follow the swap, since it reads the final ids to find tile 9.
        Init();
        // 1e+10 is the default when nothing is saved and marks that no best time exists.
        bestTimer = PlayerPrefs.GetFloat("bestTime", 1e+10f);
        if (bestTimer == 1e+10f) {
            txtBest.text = "no succeed";
        }
        else {
            txtBest.text = bestTimer.ToString();
        }
    }

    void Init() {
        for (int i = 0; i < btns.Length; i++) {
            // The blank tile stays in the grid as an entry but is deactivated.
            ImageViews[btns[i].X][btns[i].Y] = btns[i];
            if (btns[i].Id == 9) {
                LastImage = btns[i];
                LastImage.gameObject.SetActive(false);
            }
        }
    }
    void Update() {
        timer += Time.deltaTime;
        // Stops advancing once CheckSucceed disables this component, because Update is no longer
        // called.
        txtCurrent.text = timer.ToString();
    }
    //玩家移动方块
    public void Click(ImageView obj) {
        if (CheckCanMove(obj)) {
            // Move swaps the world positions of tile and blank, and ChangeModel swaps their grid
            // data, keeping the screen and ImageViews in step.
            Move(obj.transform, LastImage.transform.position);
            ChangeModel(obj);
            if (CheckSucceed()) {

            }
        }
    }
    //交换位置
    void ChangeModel(ImageView obj) {
        int tempX = obj.X;
        int tempY = obj.Y;
        obj.X = LastImage.X;
        obj.Y = LastImage.Y;
        LastImage.X = tempX;
        LastImage.Y = tempY;
        ImageViews[obj.X][obj.Y] = obj;
        ImageViews[LastImage.X][LastImage.Y] = LastImage;
    }
    /// <summary>
    /// 移动Rtransform
    /// </summary>
    public void Move(Transform rect, Vector3 pos) {
        Vector3 tempPos = rect.position;
        rect.position = pos;
        LastImage.transform.position = tempPos;
    }
    //检测是否可以移动
    bool CheckCanMove(ImageView obj) {
        // Adjacent means the same column one row apart or the same row one column apart. With the
        // blank at (1,1), tile (1,0) moves but diagonal (0,0) does not.
        if (obj.X == LastImage.X && Mathf.Abs(obj.Y - LastImage.Y) == 1) {
            return true;
        }
        if (obj.Y == LastImage.Y && Mathf.Abs(obj.X - LastImage.X) == 1) {
            return true;
        }
        return false;
    }
    public bool CheckSucceed() {
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < 3; j++) {
                // Cell (X i, Y j) must hold j*3+i+1; for example, X 2, Y 1 must hold 6.
                if (ImageViews[i][j].Id != (j * 3 + i + 1)) {
                    return false;
                }
            }
        }

        // The timer stops on every solve; only a new best time is saved.
        this.enabled = false;
        if (timer < bestTimer || bestTimer == 1e+10f) {
            PlayerPrefs.SetFloat("bestTime", timer);
        }

        return true;
    }
}
