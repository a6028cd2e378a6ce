/*
 * A numbered puzzle tile: Init stores its id, shows it in text t and forwards button clicks to
 * PtManager.Click, while X and Y hold its grid cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageView : MonoBehaviour {

    public int i;
    public Text t;
    public int X, Y;
    public int Id {
        get {
            return i;
        }
        set {
            i = value;
        }
    }
    public void Init(int id) {
        this.Id = id;
        t.text = id.ToString();
        GetComponent<Button>().onClick.AddListener(() => {
            PtManager.Instance.Click(this);
        });
    }
    private void OnClick() {
        PtManager.Instance.Click(this);
    }
}
