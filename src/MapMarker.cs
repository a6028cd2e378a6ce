/*
 * Creates a UI Image under the map canvas's marker group to stand for this object, adds itself to
 * MapCanvasController's marker list, and lets callers show, hide, move, fade or remove that image.
 * Every method except getPosition uses markerImage, which is only assigned in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Map marker")]
public class MapMarker : MonoBehaviour {

	public string iconName;
	public Sprite iconSp;
	Image markerImage;
	public float markerSize { get; set; }
	public bool isActive = true;

	public Image MarkerImage { get { return markerImage; } }

	void Start () {
		// markerSize is reset here, so any value set before Start is overwritten; the image size
		// below reads it only once.
		markerSize = 12.0f;
		var go = new GameObject ("Marker");
		go.AddComponent<Image>();
		go.transform.SetParent (MapCanvasController.Instance.MarkerGroup.MarkerGroupRect);
		markerImage = go.GetComponent<Image> ();
		markerImage.sprite = iconSp;
		// Position and scale are reset after parenting so the marker starts at the group's origin
		// at unit scale.
		markerImage.rectTransform.localPosition = Vector3.zero;
		markerImage.rectTransform.localScale = Vector3.one;
		markerImage.rectTransform.sizeDelta = new Vector2(markerSize, markerSize);

		//注册到MapCanvasController
		MapCanvasController.Instance.mapMarkers.Add (this);
	}

	#region public functions

	public void show() {
		markerImage.gameObject.SetActive (true);
	}

	public void hide() {
		markerImage.gameObject.SetActive (false);
	}

	public bool isVisible() {
		return markerImage.gameObject.activeSelf;
	}

	//得到当前世界位置
	public Vector3 getPosition(){
		return transform.position;
	}

	#endregion

    public void setLocalPos(Vector3 pos)
    {
		markerImage.rectTransform.localPosition = pos;
    }

	/// <summary>
	/// The colour starts from white, so any earlier tint is replaced; opacity 0.5 gives
	/// half-transparent white.
	/// </summary>
	public void setOpacity(float opacity){
		Color cl = Color.white;
		cl.a = opacity;
		markerImage.color = cl;
	}

	public void OnDie() {
		// This check skips removal and destruction when Start never ran, so the marker list is
		// left untouched.
		if (markerImage) {
			MapCanvasController.Instance.mapMarkers.Remove(this);
			GameObject.Destroy(markerImage.gameObject);
		}
	}

}
