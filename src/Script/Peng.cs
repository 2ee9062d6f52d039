using UnityEngine;

public class Peng : MonoBehaviour {

    private int type = 0;
    private int color = 0;

    
	// Use this for initialization
	void Start () {
        type = 1;
        color = 0;
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    private void OnComplete()
    {
        Destroy(this.gameObject);
    }

}
