/*
 * A click asks the LanguageManager instance to switch to this button's language.
 */
using UnityEngine;

public class LanguageSwitchButton : MonoBehaviour {

    public Language language;

    void OnClick() {
        LanguageManager.self.ChangeLanguage(language);
    }
}
