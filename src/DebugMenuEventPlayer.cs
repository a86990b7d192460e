/*
 * Lists every EventItemBase found in the loaded scenes and offers two menu rows. One row picks and
 * plays an event; the other loads or unloads an additive "event_player" scene. Awake collects the
 * events and Start registers the rows through onStart, then looks up a player object that may
 * already be loaded. Each frame, execute reacts to input and draw labels the rows from the same
 * fields. Playback runs as a coroutine on EventPlayer.Instance, which takes the auto-play path
 * when the chosen event carries an EventAutoPlay component.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DebugMenuEventPlayer : DebugMenuBase {
	private enum eItem
	{
		Event = 0,
		Load,
		Max,
	}

	private EventItemBase selectEvent_;
	private int index_ = 0;

	private List<EventItemBase> eventList_ = new List<EventItemBase>();
	private GameObject dbgEventPlayer = null;

	// 開始
	void Awake()
	{
		// The list is gathered once in Awake, so events created later are not offered. When none
		// are found, selectEvent_ stays null and draw shows nothing.
		EventItemBase[] list = FindObjectsOfType(typeof(EventItemBase)) as EventItemBase[];
		foreach (EventItemBase obj in list) {
			eventList_.Add (obj);
		}
		if (eventList_.Count != 0) {
			selectEvent_ = eventList_[index_];
 		}
	}

	// コルーチンを挟んで開始
	IEnumerator	Start()
	{
		yield return StartCoroutine(onStart((int)eItem.Max, "EventPlayer"));
		dbgEventPlayer = GameObject.Find ("EventPlayer_dbg");
	}

	// 実行
	public override void	execute()
	{
		// 値の変更
		if( varyInt( (int)eItem.Event, ref index_, 1, 0, eventList_.Count-1 ) )
		{
			selectEvent_ = eventList_[index_];
		}
		// The Load row toggles. With no "EventPlayer_dbg" reference it loads the scene; otherwise
		// it destroys that object and clears the reference so the row reads Load again.
		if (dbgEventPlayer == null) {
			if (isPressCenterButton ((int)eItem.Load)) {
				Application.LoadLevelAdditive ("event_player");
				dbgEventPlayer = GameObject.Find ("EventPlayer_dbg");
			}
		} else {
			if (isPressCenterButton ((int)eItem.Load)) {
				GameObject.Destroy (dbgEventPlayer);
				dbgEventPlayer = null;
			}
		}
		if( selectEvent_!= null && isPressCenterButton( (int)eItem.Event ) )
		{
			Debug.LogWarning("##################################");
			Debug.LogWarning("Since run debug was carried out, it does not work correctly");
			Debug.LogWarning("##################################");
			// The presence of EventAutoPlay decides between plain playback of the event and
			// playback of its AutoEvents list.
			EventAutoPlay autoPlay = selectEvent_.GetComponent<EventAutoPlay>();
			if( autoPlay == null ) {
				EventPlayer.Instance.StartCoroutine(eventUpate(selectEvent_, false));
			} else {
				EventPlayer.Instance.StartCoroutine(eventUpate(selectEvent_, true));
			}
		}
	}

	// 表示する
	public override void	draw()
	{
		if( selectEvent_ == null)
		{
			return;
		}
		drawItem( (int)eItem.Event, selectEvent_.name );

		if (dbgEventPlayer == null) {
			drawItemCenterOnly ((int)eItem.Load, "Load");
		} else {
			drawItemCenterOnly ((int)eItem.Load, "Unload");
		}
	}


	/// <summary>
	/// Runs on EventPlayer.Instance rather than on this menu and waits for the chosen playback
	/// coroutine to end. The plain path also passes this menu's gameObject along with the event.
	/// </summary>
	private IEnumerator eventUpate( EventItemBase eventItem, bool isAutoPlay )
	{

		if(!isAutoPlay)
		{
			yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.callPlayEvent(gameObject, eventItem));
		} 
		else 
		{
			EventAutoPlay autoPlay = eventItem.GetComponent<EventAutoPlay>();
			yield return EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.startAutoEvent(autoPlay.AutoEvents));
		}
	}
}
