using UnityEngine;

public class TestEasyTouch : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }

    public void JoyStickControlMove(Vector2 direction) {
        // Moves 0.1 units per call per unit of input on x and y, leaving z unchanged. There is no
        // frame-time scaling.
        transform.position = new Vector3(transform.position.x + direction.x * 0.1f,transform.position.y + direction.y * 0.1f,transform.position.z);
    }
}
