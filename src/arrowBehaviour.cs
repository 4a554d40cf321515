using UnityEngine;

/// <summary>
/// This component has no behaviour, because Start is empty.
/// </summary>
public class arrowBehaviour : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	

}
