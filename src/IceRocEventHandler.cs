using UnityEngine;
using System;

/// <summary>
/// Animation event relay to the linked ice rock.
/// </summary>
public class IceRocEventHandler : MonoBehaviour {

	public IceRockController IceRockController;

	public void SetUpCrystal(){
		IceRockController.SetUpCrystal ();
	}
}
