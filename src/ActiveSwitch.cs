/*----------------------------------------
 * Switching the 'active' status of GameObject
 *---------------------------------------*/

using UnityEngine;
using System.Collections.Generic;

public class ActiveSwitch : MonoBehaviour
{
    public List<GameObject> activate;
    public List<GameObject> deactivate;
    public bool runOnEnable;

    /// <summary>
    /// Because Awake calls OnEnable, Toggle runs in Awake and again when Unity's own OnEnable
    /// follows, which is harmless because setting the same states twice changes nothing.
    /// </summary>
    void Awake() { OnEnable(); }

    void OnEnable()
    {
        if (runOnEnable && enabled) Toggle();
    }

    public void Toggle()
    {
        // Activation runs first, so an object listed in both lists ends up inactive.
        for (int i = 0; i < activate.Count; ++i) Set(activate[i], true);
        for (int i = 0; i < deactivate.Count; ++i) Set(deactivate[i], false);
    }

    void Set(GameObject go, bool state)
    {
        if (go != null) NGUITools.SetActive(go, state);
    }
}
