/*
 * Moves this object up and down within a clamped range as it is dragged, then lets it coast after
 * release. While a Scroller holds the finger, it calls Scroll with each drag. Once
 * isCurrentlyScrolling is cleared, Update turns the last drag into a decaying velocity. The y
 * offset stays between 0 and maxOffset above the start position.
 */
using UnityEngine;


//IT:Esto esta en la tabla
public class Scrollable : MonoBehaviour {

	public bool isCurrentlyScrolling = false;
	public bool isInertiaScrolling = false;
	
	
	public float distConstant = 10f;
	float currentInertiaScroll = 0;
	
	public float maxOffset = 50;
	
	float currentOffset = 0;
	float lastScroll = 0;
	
	/// <summary>
	/// Captured in Start; every move rebuilds the position from here, so offsets never accumulate
	/// drift.
	/// </summary>
	Vector3 firstPosition;
	
	void Start () {
		firstPosition = transform.position;
	}
	
	
	
	
	public void setCurrentScroller(Scroller scroller) {
	
	
	}
	
	
	 
	void Update () {
		
		// Coasting starts only for a last drag above 0.05 and ends once speed drops below 0.1. A
		// last drag of 0.07 moves 0.7 units for one frame, then stops.
		if (!isCurrentlyScrolling && Mathf.Abs(lastScroll) > .05) {
			currentInertiaScroll = lastScroll;
			isInertiaScrolling = true;
			lastScroll = 0;
		}
		
		if (isInertiaScrolling == true) {
			
			currentOffset += currentInertiaScroll * distConstant;
			if (currentOffset < 0) {
				currentOffset = 0;
			}
			if (currentOffset > maxOffset) {
				currentOffset = maxOffset;
			}
			
			
			
			Vector3 tempPosition = firstPosition;
			tempPosition.y += currentOffset;
			transform.position = tempPosition;
			
			// Speed shrinks by 5% per frame. A start of 0.2 moves 2 units first and stops after 14
			// frames, when 0.2 × 0.95^14 ≈ 0.097.
			currentInertiaScroll = currentInertiaScroll * .95f;
			if (Mathf.Abs(currentInertiaScroll) < .1) {
				isInertiaScrolling = false;
			}
		}
		
		
			
	}
	
	public void Scroll(float amount) {
		// A direct drag cancels coasting; lastScroll is kept so the release can start a new coast.
		isInertiaScrolling = false;
			
		currentOffset += amount * distConstant;
		if (currentOffset < 0) {
			currentOffset = 0;
		}
		if (currentOffset > maxOffset) {
			currentOffset = maxOffset;
		}
		
		Vector3 tempPosition = firstPosition;
		tempPosition.y += currentOffset;
		transform.position = tempPosition;
		
		lastScroll = amount;
	}
	
	public void Bubble() {
		//por si chocan dos scrollables, para no crashear
	}
}
