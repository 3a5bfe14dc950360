/*
 * Receives taps that a Scroller on the same GameObject judged not to be drags.
 */
using UnityEngine;

//IT: Esto esta en las imágenes de la tabla (cuando se apachan)
public abstract class ScrollerDelegate : MonoBehaviour {
	
	public abstract void OnMouseClicked();
}
