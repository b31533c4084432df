/*
 * Sets a sprite's fill to current over full, so 3 of 12 gives 0.25.
 */
using UnityEngine;

public static class UISpriteExtensions {
    public static void FillSprite(this UISprite sprite, float current, float full) {
        float p = current / full;
        sprite.fillAmount = p;
    }
}
