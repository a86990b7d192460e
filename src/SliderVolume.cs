/*
 * Slider that sets the SE or BGM volume and saves it to the system save data. Start waits for the
 * save data, loads the saved volume into the slider and sets up the change delegates; after that,
 * dragging calls play on each value change, and releasing shows the save icon and plays a sound. A
 * tap on the slider that is not a drag jumps the value to the tapped position.
 */
using UnityEngine;
using System.Collections;

public class SliderVolume : SliderBase
{
    private CommonSndPlayer sndPlayer_;
    private SaveSystemData systemData_;
    public eAudio AudioType;
    public SESetting SE = new SESetting();
    private Vector3 touchPos_ = Vector3.zero;
    private bool isStarted_;
    private bool isPlayed_;
    private Camera orthoCamera_;
    private float width_;
    private float hWidth_;

    // Use this for initialization
    void Awake()
    {
        // Only SE and BGM are valid channels; for any other value the error is logged and the
        // width setup below is skipped.
        if (AudioType == eAudio.All || AudioType == eAudio.Max)
        {
            Debug.LogError("AudioType Invalid : " + AudioType);
            return;
        }

        onAwake();

        width_ = GetComponent<BoxCollider>().size.x;
        hWidth_ = width_ / 2.0f;
    }
    IEnumerator Start()
    {
        while (!SaveDataMediator.Instance.isEndSetup()) { yield return null; }

        SaveDataMediator saveData = SaveDataMediator.Instance;

        sndPlayer_ = CommonSndPlayer.Instance;

        systemData_ = saveData.getSystemData();

        if (AudioType == eAudio.SE)
        {
            slider_.defaultValue = systemData_.Option.SEVolume;
            slider_.Value = systemData_.Option.SEVolume;
        }
        else if (AudioType == eAudio.BGM)
        {
            slider_.defaultValue = systemData_.Option.BGMVolume;
            slider_.Value = systemData_.Option.BGMVolume;
        }

        orthoCamera_ = GameObject.Find("OrthoCamera").camera;

        setupDelegate();

        isStarted_ = true;

        yield break;
    }
    void Update()
    {
        if (isStarted_)
        {
            // play sets isPlayed_ during a drag, so the release here ends the drag instead of
            // being tested as a tap.
            if (isPlayed_)
            {
                // ドラッグを離したとき
                if (Input.GetMouseButtonUp(0))
                {
                    SaveIcon.Instance.showForce();
                    SE.play();
                    isPlayed_ = false;
                }
            }
            else
            {
                // 移動終了した時にsliderの位置にボリューム調整
                if (isTap())
                {
                    RaycastHit hit;
                    Ray worldRay = orthoCamera_.ScreenPointToRay(Input.mousePosition);
                    // Casts only against the 2D layer, up to 300 units, and accepts the hit only
                    // on this slider's own collider.
                    if (Physics.Raycast(worldRay, out hit, 300.0f, 1 << LayerMask.NameToLayer("2D")))
                    {
                        if (hit.collider == collider)
                        {
                            Vector3 touchPos = worldRay.GetPoint(300);

                            SaveIcon.Instance.showForce();

                            // Maps the touch x to 0..1 across the collider width from the object's
                            // centre; e.g. width 4 centred at x 10, a touch at x 11 gives (2 + 1)
                            // / 4 = 0.75.
                            float position = (hWidth_ + (touchPos.x - transform.position.x)) / width_;

                            // Delegates are reset around the assignment, and the volume is applied
                            // and saved directly below.
                            resetDelegate();
                            slider_.Value = position;

                            updateVolume();
                            SE.play();
                            setupDelegate();
                        }
                    }
                }
            }
        }
    }

    // 値が変わったとき
    public override IEnumerator play(IUIObject obj)
    {
        if (sndPlayer_ == null) { yield break; }
        if (!isStarted_) { yield break; }

        isPlayed_ = true;
        updateVolume();
    }

    private void updateVolume()
    {
        // Sets both the maximum and the current volume of the channel to the slider value, then
        // saves it.
        sndPlayer_.setVolumeMax(AudioType, slider_.Value);
        sndPlayer_.setVolume(AudioType, slider_.Value);

        if (AudioType == eAudio.SE)
        {
            systemData_.saveSEVolume(slider_.Value);
        }
        else if (AudioType == eAudio.BGM)
        {
            systemData_.saveBGMVolume(slider_.Value);
        }
    }

    // 値をSaveから取り直す
    public void onUpdate()
    {
        // Reloads the slider from the saved options without saving back; systemData_ is set in
        // Start, so this must run after it.
        if (AudioType == eAudio.SE)
        {
            slider_.Value = systemData_.Option.SEVolume;
        }
        else if (AudioType == eAudio.BGM)
        {
            slider_.Value = systemData_.Option.BGMVolume;
        }
    }

    // 押した位置から大きく動かずに離したらタップとみなす
    private bool isTap()
    {
        // The press position is recorded on the down frame; a release within UIManager's drag
        // threshold of it counts as a tap.
        if (Input.GetMouseButtonDown(0))
        {
            touchPos_ = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && Vector3.Distance(touchPos_, Input.mousePosition) <= UIManager.instance.dragThreshold)
        {
            return true;
        }
        return false;
    }
}
