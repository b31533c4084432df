/*
 * A click runs the delegates listed in onClick through EventDelegate.Execute.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIButtonClick : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() {
        EventDelegate.Execute(onClick);
    }
}
