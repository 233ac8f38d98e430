/*
 * On map load, scrolls the level choice bar to the current level's button; if a level was just
 * completed, it also starts that button's onward path and clears the completion flag, showing a
 * modal background only on the first completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelActivator : MonoBehaviour {
	
	public Scrollbar ChoiceLevelScrollBar;
	public ButtonLevelController[] ButtonsControllers;
	public int MaxAreaPositionSlide=11300;
	public RectTransform PositionToShowMap;
	public GameObject ModalBackgroundWhileAnimationPath;
	
	void Start () {
		if(GameControl.instance.LevelComplete){
			// The level number is read from ActualLevel after its first five characters, e.g.
			// "Level3" gives 3 and ButtonsControllers[2]; a non-numeric tail makes Convert throw.
			ButtonLevelController ButtonController=ButtonsControllers[System.Convert.ToInt32(GameControl.instance.ActualLevel.Substring(5))-1];
			if(ButtonController!=null){
				ChoiceLevelScrollBar.value = calculateScrollValue(ButtonController.transform);
				
				// Only the first completion marks isComplete and shows the modal; later
				// completions replay the path without it.
				if(!GameControl.instance.GetActualWizardLevelData().isComplete){
					ModalBackgroundWhileAnimationPath.SetActive(true);	
					GameControl.instance.GetActualWizardLevelData().isComplete=true;
				}
				
				ButtonController.ToNextLevel();
				
				GameControl.instance.LevelComplete=false;
			}
			else Debug.Log("Bledna nazwa poziomu do aktywowania");
		}
		else{
			ButtonLevelController ButtonController=ButtonsControllers[System.Convert.ToInt32(GameControl.instance.ActualLevel.Substring(5))-1];
			if(ButtonController!=null){
				ChoiceLevelScrollBar.value = calculateScrollValue(ButtonController.transform);
			}
		}
		
	}
	
	private float calculateScrollValue(Transform transform){
		// Maps the button's x offset from PositionToShowMap into scroll units, e.g. an offset of
		// 5650 with MaxAreaPositionSlide 11300 gives 0.5.
		return ((transform.localPosition.x - PositionToShowMap.localPosition.x)/MaxAreaPositionSlide);
	}
}
