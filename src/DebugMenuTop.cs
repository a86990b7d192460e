/*
 * Menu page with no items that registers itself under Name through onStart; draw and execute do
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class DebugMenuTop : DebugMenuBase {

	public string	Name = "MenuTop";
		
	private IEnumerator	Start () {
		yield return StartCoroutine(onStart(0, Name));
	}
	
	public override void	draw() {
	}
	
	public override void	execute () {

	}
}
