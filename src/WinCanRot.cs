using UnityEngine;

public class WinCanRot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        //旋转特效
        transform.Rotate(new Vector3(0, 0, 1) * 12, Space.Self);
        
	}
}
