/*
 * Draws one level marker on the mission map: its rank, normal or locked colours depending on the
 * mission's unlock state, and a pulsing, centred mark when it is the highlighted mission.
 * SetCurrentLevel selects the mission only if it is unlocked, then toggles the ActiveSwitch on
 * this object.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour {
    public int level;
    public UILabel rankLabel;
    public UILabel levelLabel;

    public GameObject line;
    public UISprite lineSprite;

    public UISprite markSprite;
    public Color defalutColor;
    public Color lockedColor = Color.gray;

    public void SetCurrentLevel() {
        MissionAttribute att = Data.Self.GetConfig<MissionAttribute>("mission");
        Mission mission = att[level];
        if (mission.Unlocked) {
            Data.Self.CurrentMission = level;
            GetComponent<ActiveSwitch>().Toggle();
        }
    }

    void OnEnable() {
        OnUpdateUI();
    }

    void OnUpdateUI() {
        rankLabel.text = "" + Data.Self.GetRankOfLevel(level);
        MissionAttribute att = Data.Self.GetConfig<MissionAttribute>("mission");
        Mission mission= att[level];
        // Level 0 is marked unlocked on every draw, so the first mission is never shown as locked.
        if(level == 0) {
            mission.Unlocked = true;
        }
        if (mission.Unlocked) {
            markSprite.color = defalutColor;
            levelLabel.color = defalutColor;
            // lineSprite is optional, and an unassigned one is skipped.
            if (lineSprite) {
                lineSprite.color = defalutColor;
            }
        } else {
            markSprite.color = lockedColor;
            levelLabel.color = lockedColor;
            if (lineSprite) {
                lineSprite.color = lockedColor;
            }
        }
        if(Data.Self.HighlightMission == level) {
            markSprite.transform.localScale = Vector3.one;
            TweenScale.Begin(markSprite.gameObject, 1, Vector3.one * 1.2f).style = UITweener.Style.PingPong;
            // Springs the parent so that this item lands at the parent's origin; for example, an
            // item at x=300 under a parent scaled by 0.5 moves the parent to x=-150.
            SpringPosition.Begin(transform.parent.gameObject, -transform.localPosition *
                transform.parent.localScale.x, 8);
        } else {
            // Stops any pulse left from an earlier highlight and resets the mark's scale.
            TweenScale ts = markSprite.GetComponent<TweenScale>();
            if (ts) {
                ts.enabled = false;
                markSprite.transform.localScale = Vector3.one;
            }
        }
    }
}
