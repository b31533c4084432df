/*----------------------------------------
 * By binding gameobject to a gameobject,
 * binded gameobject are bound to be active/inactive
 * depend on the state of the object binded to.
----------------------------------------*/
 
using UnityEngine;

public class ActiveBinding : MonoBehaviour
{
    /// <summary>
    /// When true, the bindings take the opposite state: enabling this object deactivates them, and
    /// disabling it activates them.
    /// </summary>
    public bool reverse;
    public GameObject[] bindings;	//the gameobjects that are going to be active/inactive together with this gameobject 

    void OnEnable()
    {
        Active(!reverse);
    }

    void OnDisable()
    {
        Active(reverse);
    }

    void Active(bool _state)
    {
        for (int i = 0; i < bindings.Length; i++)
        {
            // Unassigned or destroyed entries are skipped.
            if (bindings[i])
            {
                bindings[i].SetActive(_state);
            }
        }
    }
}
