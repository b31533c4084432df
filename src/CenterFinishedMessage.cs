/*
 * Forwards the OnCenterFinished message, which CenterOnClick sends, as a call to functionName on
 * target with the message string. It does nothing if any field is empty.
 */
using UnityEngine;

public class CenterFinishedMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public string message;

    void OnCenterFinished()
    {
        if (target == null || string.IsNullOrEmpty(functionName)
            || string.IsNullOrEmpty(message))
            return;

        target.SendMessage(functionName, message,
            SendMessageOptions.DontRequireReceiver);
    }
}
