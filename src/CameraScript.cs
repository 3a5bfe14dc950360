/*
 * Turns each frame's touches into mouse-style and touch messages on the colliders they hit, so
 * OnMouseDown, OnMouseUpAsButton and similar handlers also respond to touch. Each touch is raycast
 * from this object's camera. The collider hit on Began is remembered per finger in touchColliders.
 * On end or cancel, that collider is compared with the one now under the finger to choose between
 * an as-button release and a plain release. Touches whose ray hits nothing send no messages and
 * leave the table unchanged.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {
    /// <summary>
    /// Maps a touch fingerId to the Collider it went down on; an entry lasts until that finger ends
    /// over some collider or begins again.
    /// </summary>
    public Hashtable touchColliders;

    // Use this for initialization
    void Start()
    {
        touchColliders = new Hashtable();
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            Ray theRay = GetComponent<Camera>().ScreenPointToRay(touch.position);
            RaycastHit hit;
            LayerMask mask = -1;
            // Mask of every layer except those whose bits are set in 260.
            int mask2 = mask.value ^ 260;
            
            if (Physics.Raycast(theRay.origin, theRay.direction, out hit, 1000, mask2))
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // A stale entry for this finger, left when its end was over no collider,
                        // is released first so the Add below does not throw on a duplicate key.
                        if (touchColliders.ContainsKey(touch.fingerId))
                        {
                            ((Collider)touchColliders[touch.fingerId]).SendMessage("OnTouchUp", null, SendMessageOptions.DontRequireReceiver);
                            ((Collider)touchColliders[touch.fingerId]).SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                            touchColliders.Remove(touch.fingerId);
                        }
                        touchColliders.Add(touch.fingerId, hit.collider);

                        // The Touch itself is passed only with OnTouchDown; every other message
                        // carries no argument.
                        hit.collider.SendMessage("OnTouchDown", touch, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("OnTouchOver", null, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
                        break;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        hit.collider.SendMessage("OnTouchOver", null, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
                        break;
                    default:
                        //Touch ended or cancelled
                        if (touchColliders.ContainsKey(touch.fingerId))
                        {
                            // The same collider at release as at press counts as a tap, matching
                            // OnMouseUpAsButton for the mouse.
                            if ((Collider)touchColliders[touch.fingerId] == hit.collider)
                            {
                                ((Collider)touchColliders[touch.fingerId]).SendMessage("OnTouchUpAsButton", null, SendMessageOptions.DontRequireReceiver);
                                ((Collider)touchColliders[touch.fingerId]).SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                ((Collider)touchColliders[touch.fingerId]).SendMessage("OnTouchUp", null, SendMessageOptions.DontRequireReceiver);
                                ((Collider)touchColliders[touch.fingerId]).SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                            }
                            touchColliders.Remove(touch.fingerId);
                        }
                        // The collider now under the finger also gets the plain release, so on a
                        // tap it receives the as-button message followed by OnTouchUp and
                        // OnMouseUp.
                        hit.collider.SendMessage("OnTouchUp", null, SendMessageOptions.DontRequireReceiver);
                        hit.collider.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                        break;
                }
            }
        }
    }
}
