/*
 * Menu for the selected case, with Start, Continue and Cancel buttons found by child name.
 * LateUpdate keeps Continue enabled only while the selected case is in progress, and OnEnable
 * hands the selected case to the Start button's EventMysteryStart, so setSelectMystery must be
 * called before the menu is enabled.
 */
using UnityEngine;
using System.Collections;

public class SelectMenuSetting : MainObjBase
{
    private MysterySetting selMystery_;
    private Transform[] tmpFindForms_ = new Transform[(int)eItem.Max];
    private UIButton[] buttons_ = new UIButton[(int)eItem.Max];

    private enum eItem
    {
        Start,
        Continue,
        Chancel,

        Max,
    }

    void Awake()
    {
        pleaseWait();
    }
    public override IEnumerator onStart()
    {
        tmpFindForms_[(int)eItem.Start] = transform.FindChild("select_menu_02");
        tmpFindForms_[(int)eItem.Continue] = transform.FindChild("select_menu_03");
        tmpFindForms_[(int)eItem.Chancel] = transform.FindChild("select_menu_04");
        // Array slots follow the eItem order, so buttons_ is indexed by eItem everywhere else.
        for (int i = 0; i < (int)eItem.Max; i++)
        {
            if (tmpFindForms_[i] == null)
            {
                Debug.LogError(tmpFindForms_[i]);
            }
            buttons_[i] = tmpFindForms_[i].GetComponent<UIButton>();
        }

        letgo();

        yield break;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (isFinishSetup())
        {
            if (selMystery_ != null)
            {
                if (!selMystery_.isPlaying())
                {
                    // Continue is disabled whenever the selected case is not in progress, and
                    // enabled again for one that is.
                    if (buttons_[(int)eItem.Continue].controlState != UIButton.CONTROL_STATE.DISABLED)
                    {
                        buttons_[(int)eItem.Continue].SetControlState(UIButton.CONTROL_STATE.DISABLED);
                    }
                }
                else if (buttons_[(int)eItem.Continue].controlState == UIButton.CONTROL_STATE.DISABLED)
                {
                    buttons_[(int)eItem.Continue].SetControlState(UIButton.CONTROL_STATE.NORMAL);
                }
            }
        }
    }

    void OnEnable()
    {
        // Skipped when the menu is enabled before onStart has filled buttons_ or before a case is
        // selected.
        if (isFinishSetup() && selMystery_ != null)
        {
            EventMysteryStart eventStart = buttons_[(int)eItem.Start].GetComponent<EventMysteryStart>();
            eventStart.setSelectMystery(selMystery_);
        }
    }

    public void setSelectMystery(MysterySetting mystery)
    {
        selMystery_ = mystery;
    }
}
