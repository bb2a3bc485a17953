/*
 * Shows a hint once: a tilted image slides from the controller's start position to its end
 * position in 0.75 s and is destroyed half a second after it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuggestController : MonoBehaviour {
    public GameObject ImageSuggest;
	public Transform PanelFirst;
    GameObject cardnew;
    
	// Use this for initialization
	void Start () {
		StartCoroutine(ShowSuggest());
	}

	IEnumerator ShowSuggest()
	{
		yield return new WaitForSeconds(0f);
			if (GameController.instance.isShowSuggest)
			{
				// The flag is cleared at once, so a later start of this controller spawns no
				// second hint unless the flag is set again.
				GameController.instance.isShowSuggest = false;
				cardnew = Instantiate(ImageSuggest, GameController.instance.StartPos, Quaternion.identity);
				cardnew.transform.SetParent(PanelFirst);
				cardnew.transform.rotation = Quaternion.Euler(0, 0, 45);
				iTween.MoveTo(cardnew, iTween.Hash("position", GameController.instance.EndPos, "time", 0.75f, "easetype", iTween.EaseType.linear,
				"onComplete", "destroyImage", "onCompleteTarget", gameObject));
				StopCoroutine(ShowSuggest());
			} 
	}

    public void againImage()
    {
		// Restarts the same slide from the start position, so the card spawned in ShowSuggest must
		// still exist.
		cardnew.transform.position = GameController.instance.StartPos;
		iTween.MoveTo(cardnew, iTween.Hash("position", GameController.instance.EndPos, "time", 0.75f, "easetype", iTween.EaseType.linear,
				"onComplete", "destroyImage", "onCompleteTarget", gameObject));
	}
	
	public void destroyImage()
    {
        Destroy(cardnew, 0.5f);
	}



}
