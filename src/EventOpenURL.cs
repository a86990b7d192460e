/*
 * An event step that opens the address in URL with Application.OpenURL, then finishes one frame
 * later.
 */
using UnityEngine;
using System.Collections;

public class EventOpenURL : EventItemBase
{
    public string URL = "http://www.gamestudio.example/products/mysteryroom/index.html";

    //============================

    public override IEnumerator play(GameObject obj)
    {
        Application.OpenURL(URL);
        yield return null;
    }
}
