/*
 * Tracks one touch over this object and decides whether it is a drag or a tap. A touch is a drag
 * once the finger moves more than maxDist pixels vertically. Each frame's vertical movement is
 * then passed to the Scrollable as a fraction of screen height. If the finger lifts without
 * dragging, the tap goes to the ScrollerDelegate on the same GameObject.
 */
using UnityEngine;

//IT: Esto esta en el plane invisible de la tabla
public class Scroller : MonoBehaviour {
	
	
	
	public Scrollable scrollable;
	
	bool isDown = false;
	
	bool isScrolling = false;
	
	
	int maxDist = 3;
	
	float puntoInicial;
	
	/// <summary>
	/// Finger id recorded on touch down; Update matches against it so other fingers are ignored.
	/// </summary>
	int fingerid = -1;
	
	void Start () {
		
	}
	
	void Update () {
		if(scrollable == null || !isDown) {
			return;
		}
		bool fingerFound = false;
		
		Touch foundTouch = new Touch();
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId == fingerid) {
				foundTouch = touch;
				fingerFound = true;
			}
		}
		
		// When the tracked finger is no longer among the touches, this counts as a release.
		if (!fingerFound) {
			OnMouseUp();
		} else {
			if (isScrolling == true) {
			
				float distAvailable = Camera.main.pixelHeight;
				// Normalised by screen height: a 96-pixel move on a 960-pixel-high screen gives
				// 0.1, which Scrollable turns into 1 unit.
				float scrollAmount = foundTouch.deltaPosition.y / distAvailable;
			
				scrollable.Scroll(scrollAmount);
			
				puntoInicial = foundTouch.position.y;
			} else {
			
				if (isDown) {
			
					float distDragged = Mathf.Abs(foundTouch.position.y - puntoInicial);
			
					if (distDragged > maxDist) {
						isScrolling = true;
						scrollable.isCurrentlyScrolling = true;
					}
				}
			}
		}
	}
	private void OnTouchDown(Touch touch) {
	
		isDown = true;
		puntoInicial = touch.position.y;
		fingerid = touch.fingerId;
		
		if (scrollable != null) {
			
			// Touching a coasting list grabs it at once: Scroll(0) stops inertia and zeroes the
			// last drag. Because isScrolling is set, the release stops the list rather than
			// counting as a tap.
			if (scrollable.isInertiaScrolling == true) {
			
				
				
				isScrolling = true;
				scrollable.isCurrentlyScrolling = true;
				scrollable.Scroll(0);
				scrollable.setCurrentScroller(this);
			} 
		
		}
	}
	
	private void OnMouseUp() {
		if (isDown == false) {
			return;
		}
		
		isDown = false;
		if (isScrolling == true) {
			isScrolling = false;
			
			// Clearing this flag lets Scrollable.Update start coasting from the last drag.
			scrollable.isCurrentlyScrolling = false;
			
		} else {
		
			OnPress();
		}
	}
	
	void OnPress() {
		
		ScrollerDelegate del = gameObject.GetComponent<ScrollerDelegate>();
		if (del != null) {
		
			del.OnMouseClicked();
		}
		
		if (scrollable != null) {
			scrollable.Bubble();
		}
	}
}
