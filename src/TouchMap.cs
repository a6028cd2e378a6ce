/*
 * Pans the attached object by pointer drags with momentum. OnDrag sets a direction from the latest
 * pointer movement, and Update moves along it and eases it toward zero. Update then clamps the
 * local position inside the min/max bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMap : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {
	private bool isDown;
	private Vector2 lastPos;
	private Vector2 dir;
	private float speed;
	private bool isDrag;
	public float maxX;
	public float minX;
	public float maxY;
	public float minY;

	void Update () {
		transform.Translate(dir*Time.deltaTime*speed);
		// Lerping by deltaTime*5 shrinks dir every frame, so movement glides and fades after the
		// drag stops.
		dir = Vector2.Lerp (dir,Vector2.zero,Time.deltaTime*5);

		Vector3 pos = transform.localPosition;
		if (pos.x < minX) {
			pos.x = minX;
		}
		if (pos.x > maxX) {
			pos.x = maxX;
		}
		if (pos.y < minY) {
			pos.y = minY;
		}
		if (pos.y > maxY) {
			pos.y = maxY;
		}
		transform.localPosition = pos;
	}

	public void OnDrag(PointerEventData eventData){
		speed = 20;
		dir = eventData.position-lastPos;
		lastPos = eventData.position;
	}
	public void OnPointerDown(PointerEventData eventData){
		// Setting speed to zero halts any glide, so pressing down stops the map.
		speed = 0;
		isDown = true;
		lastPos = eventData.position;
	}
	public void OnPointerUp(PointerEventData eventData){}
}
