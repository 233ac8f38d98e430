using UnityEngine;

/// <summary>
/// Keeps this object pinned to GrandParent's origin while it stays a child of its own parent.
/// </summary>
public class ContentMaskAnchorPosition : MonoBehaviour {

	public RectTransform GrandParent;

	private RectTransform Parent;
	private RectTransform Child;

	void Start () {
		Parent = (RectTransform) GetComponent<RectTransform>().parent;
		Child = (RectTransform) transform;
	}
	/*
		It makes the scrolling parallax window fixed in the non scrolling window.
		First, the parent from the child object is set to the non scrolling object,
		so it keeps the same position and rotation, after that, its position and rotation 
		is treated as the no scrolling object of the grand parent which is the non scrolling object,
		and then its parent is set back to its original parent.
	*/
	void LateUpdate () {
		Child.SetParent(GrandParent);
		Child.localPosition = Vector3.zero;
		Child.localRotation = Quaternion.identity;
		Child.SetParent(Parent);
	}
}
