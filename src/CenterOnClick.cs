/*
 * Scrolls an NGUI draggable panel so that the clicked item sits at the centre of its clipped view,
 * then sends OnCenterFinished on this object. The panel is found in the parents on the first click
 * and cached. If there is none, the component logs a warning and disables itself.
 */
using UnityEngine;

public class CenterOnClick : MonoBehaviour
{
    private UIDraggablePanel mDrag;
    public float springStrength = 8;

    public void OnClick()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);

            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                enabled = false;
                return;
            }
        }

        if (mDrag.panel == null) return;

        // Calculate the panel's center in world coordinates
        Vector4 clipRange = mDrag.panel.clipRange;
        Transform dt = mDrag.panel.cachedTransform;
        Vector3 center = dt.localPosition;
        // The clip range's x and y offset the clip centre from the panel's position; the parent
        // converts the result to world space.
        center.x += clipRange.x;
        center.y += clipRange.y;
        center = dt.parent.TransformPoint(center);

        // Calculate the offset in local space of the scroll view
        mDrag.currentMomentum = Vector3.zero;
        Transform trans = transform;
        Vector3 cp = dt.InverseTransformPoint(trans.position);
        Vector3 cc = dt.InverseTransformPoint(center);
        // Example: an item at x 120 with the centre at x 20 in panel space gives an offset of 100,
        // so the panel springs to its local x minus 100 and the item lands on the centre.
        Vector3 localOffset = cp - cc;

        // Clamp the calculated value to be within bounds
        if (mDrag.scale.x == 0f) localOffset.x = 0f;
        if (mDrag.scale.y == 0f) localOffset.y = 0f;
        if (mDrag.scale.z == 0f) localOffset.z = 0f;

        // Spring the panel to this calculated position
        SpringPanel.Begin(mDrag.gameObject,
            dt.localPosition - localOffset, springStrength);

        // OnCenterFinished is sent right after the spring starts, not when it settles.
        OnCentered();
    }

    void OnCentered()
    {
        gameObject.SendMessage("OnCenterFinished",
            SendMessageOptions.DontRequireReceiver);
    }
}
