/*
 * Forwards an NGUI click as a call to functionName on target with the message string. It does
 * nothing if any field is empty, and a missing receiver is not an error.
 */
using UnityEngine;

public class ButtonClickMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public string message;

    void OnClick()
    {
        if (target == null || string.IsNullOrEmpty(functionName) 
            || string.IsNullOrEmpty(message))
            return;

        target.SendMessage(functionName, message,
            SendMessageOptions.DontRequireReceiver);
    }
}
