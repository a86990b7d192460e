/*
 * An event step that sets the title icon's button to State, DISABLED by default. It does nothing
 * when MainSetting returns no title icon, and it finishes in the same frame.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Change/TitleButtonState")]
public class EventChangeStateTitleButton : EventItemBase
{
    public UIButton.CONTROL_STATE State = UIButton.CONTROL_STATE.DISABLED;

    //=========================================

    public override IEnumerator play(GameObject obj)
    {
        EventTitleButton button = MainSetting.getTitleIcon();
        if (button != null)
        {
            button.setControlState(State);
        }
        yield break;
    }

}
