/*
 * Turns pointer drags on a UI element into per-event rotation deltas for two MouseController
 * objects, and flags whether a press began inside the Shoot rectangle. Awake publishes the static
 * Instance, and Start reads the sensitivity f from SetProxy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class TouchRotate : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {
    public static TouchRotate Instance;
    public Image touch;
    public RectTransform Shoot;
    public float InputX;
    public float InputY;
	[Range(0f,1f)]
    public float f;
    Vector2 LastPos=new Vector2();
    Vector2 onupdateLastPos=new Vector2();
    float sizeX;
    float sizeY;
    public MouseController PlayerBady;
	public MouseController PlayerHealth;
	[HideInInspector]
	public bool isShoot;
	bool isDown;
    void Awake()
	{
        Instance = this;
    }
    void Start()
    {
		// Half sizes let OnClickShoot test a press against Shoot.position taken as the rectangle's
		// centre.
		sizeX = Shoot.sizeDelta.x/2;
		sizeY = Shoot.sizeDelta.y/2;
		f = SetProxy.Instance.Sensitivity;
    }
    public void OnDrag(PointerEventData eventData)
	{
		// Each delta is the movement since the previous event scaled by f; x moving from 100 to
		// 110 with f = 0.5 gives InputX = 5, and both controllers then rotate using it.
		InputX = (eventData.position.x - LastPos.x)*f;
		InputY = (eventData.position.y - LastPos.y)*f;
		LastPos = eventData.position;
        PlayerBady.PlayerRotate ();
		PlayerHealth.PlayerRotate();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
		// Inputs are zeroed and LastPos reset so the first drag measures from the press point, not
		// an earlier touch.
		touch.raycastTarget = false;
		InputX=0;
		InputY = 0;
		LastPos = eventData.position;
		isShoot = OnClickShoot (eventData.position);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
		touch.raycastTarget = true;
		isShoot = false;
    }
	private bool OnClickShoot(Vector3 pos)
	{
		// The comparisons are strict, so a press exactly on an edge does not count as a shot.
		if (pos.x < Shoot.position.x + sizeX) {
			if (pos.x > Shoot.position.x - sizeX) {
				if (pos.y > Shoot.position.y - sizeY) {
					if (pos.y < Shoot.position.y + sizeY) {
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Close disables the component and clears the inputs and shot flag; Rest re-enables it and
	/// restores raycastTarget.
	/// </summary>
	public void Close()
	{
		isShoot = false;
		this.enabled = false;
		InputX=0;
		InputY = 0;
	}
	public void Rest()
	{
		touch.raycastTarget = true;
		this.enabled = true;
	}
}
