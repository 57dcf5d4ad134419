using UnityEngine;

/// <summary>
/// Hover is true only while the mouse is over this object's collider.
/// </summary>
public class OnHover : MonoBehaviour {
    public bool Hover = false;
    // Use this for initialization
    void Start () {
		Hover = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnMouseOver(){
        Hover = true;
    }
    public void OnMouseExit(){
        Hover = false;
    }
}
