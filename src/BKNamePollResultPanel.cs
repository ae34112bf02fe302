#if UNITY_EDITOR
#define ENABLE_DEBUG_UI
#endif

using UnityEngine;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
internal class BKNamePollResultPanel : BKPanel
{
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UILabel titleLabel;

    internal void SetTitle(string a_title)
    {
        titleLabel.text = a_title;
    }

    internal void SetScore(string a_score)
    {
        scoreLabel.text = a_score;
    }
}
