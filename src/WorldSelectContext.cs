/*
 * Holds the options for opening the world select screen: a section id with new achievements, -1
 * when there is none, and an extend flag, false by default.
 */
using ThirdSdk;
using UnityEngine;

public class WorldSelectContext : UI.BaseContext
{
    public bool isExtend;
    public int newAchSectionId = -1;

    public WorldSelectContext(int _newAchSectionId = -1, bool _isExtend = false)
        : base(UI.UIType.WorldSelectView)
    {
        this.newAchSectionId = _newAchSectionId;
        isExtend = _isExtend;
    }
}
