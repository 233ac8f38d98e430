/*
 * Tracks which band of 0.34 scroll units the scene scrollbar is in and, on crossing a band edge,
 * passes the value to the background animator and fires a title change; ChangeTitle then shows the
 * title for the current band.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTitleController : MonoBehaviour {
	public Scrollbar ScrollBarScene;
	public Animator TitleAnimator;
	public Animator TitleBackgroundColorAnimator;
	public Text TitleText;
	
	public string[] Titles;
	
	private float scrollValueChange=0.34f;
	private int scrollValueFactor=0;
	
	private float topScrollValue=0.34f;
	private float bottomScrollValue=0.0f;
	
	void Update () {
		// Moves one band per frame: e.g. value 0.5 shifts the bounds from 0–0.34 to 0.34–0.68 and
		// the factor to 1.
		if(ScrollBarScene.value>topScrollValue || ScrollBarScene.value<bottomScrollValue){
			TitleBackgroundColorAnimator.SetFloat("ScrollValue",ScrollBarScene.value);
			TitleAnimator.SetTrigger("ChangeTitle");
			if(ScrollBarScene.value>topScrollValue){
				bottomScrollValue=topScrollValue;
				scrollValueFactor++;
				topScrollValue=(scrollValueFactor+1)*scrollValueChange;
			}
			else{
				topScrollValue=bottomScrollValue;
				scrollValueFactor--;
				bottomScrollValue=scrollValueFactor*scrollValueChange;
			}
		}
	}
	
	public void ChangeTitle(){
		// Titles needs one entry per band; a factor below zero or past the end throws.
		TitleText.text=Titles[scrollValueFactor];
	}
}
