/*
 * Stores the chosen Language enum's name in Data, then raises languageHandler so every subscribed
 * controller can update; Awake sets self for global access.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {

    public static LanguageManager self;

    public delegate void LanguageDelegate();
    public static event LanguageDelegate languageHandler;

    void Awake() {
        self = this;
    }

    public void ChangeLanguage(Language newLanguage) {
        Data.Self.DefaultLanguage = newLanguage.ToString();
        if (languageHandler != null) {
            languageHandler();
        }
    }
}
