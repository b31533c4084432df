/*
 * Activates the children whose names contain Data's current language code and deactivates the
 * rest, or activates the first child if none match. It updates on Start, on each broadcast from
 * LanguageManager, and on re-enable if the language changed while it was disabled. In the editor,
 * ticking findLanguage adds an empty child for each listed code that has no child yet.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {
    public bool findLanguage;

    private string language;

    void Start() {
        UpdateLanguage();
    }

    void OnEnable() {
        // A disabled controller misses the broadcast, so on re-enable it compares its cached code
        // with the current one; an empty cache means Start has not run yet, and the check is
        // skipped.
        if(!string.IsNullOrEmpty(language) && Data.Self != null && language != Data.Self.DefaultLanguage) {
            UpdateLanguage();
        }
        LanguageManager.languageHandler += UpdateLanguage;
    }

    void OnDisable() {
        LanguageManager.languageHandler -= UpdateLanguage;
    }

    void UpdateLanguage() {
        // Skips walking the children when the cached code already matches the current one.
        if (!string.IsNullOrEmpty(language) && language == Data.Self.DefaultLanguage) return;

        language = Data.Self.DefaultLanguage;
        bool find = false;
        for(int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).gameObject.name.Contains(language)) {
                transform.GetChild(i).gameObject.SetActive(true);
                find = true;
            } else {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        if(!find && transform.childCount > 0) {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    void OnDrawGizmos() {
        if (findLanguage) {
            FindLanguage("CN");
            FindLanguage("EN");
            FindLanguage("JP");
            FindLanguage("KR");
            FindLanguage("GE");
            FindLanguage("RU");
            FindLanguage("ES");

            findLanguage = false;
        }
    }

    void FindLanguage(string lan) {
        if (transform.FindChild(lan) == null) {
            CreateLanguage(lan);
        }
    }

    void CreateLanguage(string lan) {
        GameObject go = new GameObject(lan);
        go.transform.parent = transform;
    }
}
