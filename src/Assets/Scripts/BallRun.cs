using UnityEngine;

public class BallRun : MonoBehaviour
{
    private float lastTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position += new Vector3(0,0.01f,0);
    }
}
