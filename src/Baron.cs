using UnityEngine;

public class Baron : MonoBehaviour {

    Transform mTrans;
    Vector3 cameraPos;
	// Use this for initialization
    void Awake()
    {
        // The main camera's position is read once in Awake; Camera.main must exist by then.
        cameraPos = Camera.main.transform.position;
    }
	void Start () {
	
	}
	

    void Move()
    { 
        
    }
	// Update is called once per frame
	void Update () {
	
	}
}//end Baron
